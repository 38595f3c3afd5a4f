/*
 * Produces an int fingerprint of source text that ignores whitespace layout: each whitespace run
 * becomes one space, null counts as empty, and the UTF-8 bytes are SHA-256 hashed.
 */
using System.Security.Cryptography;
using System.Text.RegularExpressions;

namespace UiPath.Studio.CodedWorkflow.Shared.Utils;

internal static class CodeFileHasher
{
    public static readonly Lazy<Regex> HashRegex = new (() => new Regex("\\s+", RegexOptions.Compiled));

    public static int HashCodeFileContent(string fileContents)
    {
        if (fileContents == null)
            fileContents = string.Empty;

        fileContents = HashRegex.Value.Replace(fileContents, " ");
        var bytes = System.Text.Encoding.UTF8.GetBytes(fileContents);
        using (var _sha256 = SHA256.Create())
        {
            var hash = _sha256.ComputeHash(bytes);
            // First four hash bytes, little-endian.
            return hash[0] + (hash[1] << 8) + (hash[2] << 16) + (hash[3] << 24);
        }
    }
}
