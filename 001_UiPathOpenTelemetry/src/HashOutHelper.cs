/*
 * Replaces strings with the Base64 SHA-256 hash of their UTF-8 bytes, and passes null or empty
 * input through unchanged.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace UiPath.OpenTelemetry;

internal static class HashOutHelper
{
    private static readonly HashAlgorithm hashAlgorithm = SHA256.Create();

    public static string Sha256(string input)
    {
        // One shared hash instance is reused, and HashAlgorithm is not safe for concurrent use, so
        // calls are serialized.
        lock (hashAlgorithm)
        {
            var inputBytes = Encoding.UTF8.GetBytes(input);
            var hashedBytes = hashAlgorithm.ComputeHash(inputBytes);
            return Convert.ToBase64String(hashedBytes);
        }
    }

    public static string? HashOut(string? input)
    {
        return string.IsNullOrEmpty(input)
            ? input
            : Sha256(input!);
    }
}
