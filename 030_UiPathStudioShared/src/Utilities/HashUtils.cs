using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UiPath.Studio.Shared.Utilities
{
    public static class HashUtils
    {
        /// <summary>
        /// The SHA-256 of the text's UTF-8 bytes, as lowercase hex.
        /// </summary>
        public static string ComputeSHA256Hash(string text) => Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(text ?? string.Empty)));

        public static string ComputeSHA256Hash(Stream stream) => Convert.ToHexStringLower(SHA256.HashData(stream));

        /// <summary>
        /// The bytes as lowercase hex, two digits each.
        /// </summary>
        public static string ToHashString(this byte[] hash) => Convert.ToHexStringLower(hash);

        public static string ComputeSHA256HashBase64Encoded(string text) => Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(text ?? string.Empty)));
    }
}
