/*
 * Makes type names fit to send in analytics. Generic arity suffixes are dropped first, then names
 * outside the two recognised namespace prefixes are replaced by a SHA-1 hex digest.
 * GetPrivacyAwareValue applies this to Type arguments and falls back to ToString for anything
 * else.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace UiPath.Studio.Shared.Analytics
{
    public static class AnalyticsHelpers
    {
        /// <summary>
        /// Case-insensitive prefix test; typeName must not be null.
        /// </summary>
        public static bool IsUiPathRelatedTypeName(string typeName)
        {
            string lowerTypeName = typeName.ToLowerInvariant();
            return lowerTypeName.StartsWith("uipath.") || lowerTypeName.StartsWith("system.");
        }

        public static string GetPrivacyAwareTypeName(Type t)
        {
            if (t == null)
                return null;
            return GetPrivacyAwareTypeName(t.FullName);
        }

        public static string GetPrivacyAwareTypeName(string typeName)
        {
            // Example: "MyLib.Widget`2" becomes "MyLib.Widget" and is then hashed, while
            // "System.Collections.Generic.List`1" stays as "System.Collections.Generic.List".
            int indexOfGenericParam = typeName.IndexOf('`');
            if (indexOfGenericParam >= 0)
                typeName = typeName.Substring(0, indexOfGenericParam);

            if (!IsUiPathRelatedTypeName(typeName))
                return AnonymizeString(typeName);

            return typeName;
        }

        public static string AnonymizeString(string whatToAnonymize)
        {
            using (SHA1 sha1 = SHA1.Create())
            {
                byte[] input = Encoding.UTF8.GetBytes(whatToAnonymize);
                byte[] hash = sha1.ComputeHash(input);
                // The 20 hash bytes become 40 uppercase hex characters once the dashes are
                // removed, and the same input always gives the same string.
                return BitConverter.ToString(hash).Replace("-", "");
            }
        }

        public static string GetPrivacyAwareValue(this object parameter)
        {
            if (parameter is Type type)
                return GetPrivacyAwareTypeName(type);
            return parameter?.ToString();
        }
    }
}
