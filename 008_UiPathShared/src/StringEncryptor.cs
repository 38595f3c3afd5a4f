using System;
using System.Security.Cryptography;
using System.Text;

namespace UiPath.Shared
{
    /// <summary>
    /// Keeps a secret (an API key, say) in settings files: the text is encrypted with the Windows data
    /// protection of the given scope and stored as base64. Null or empty text stays as it is.
    /// </summary>
    public static class StringEncryptor
    {
        public static string Encrypt(string text, DataProtectionScope scope)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(text), null, scope));
        }

        public static string Decrypt(string encryptedText, DataProtectionScope scope)
        {
            if (string.IsNullOrEmpty(encryptedText))
                return encryptedText;
            return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(encryptedText), null, scope));
        }
    }
}
