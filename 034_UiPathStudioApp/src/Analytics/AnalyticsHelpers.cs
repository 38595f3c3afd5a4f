/*
 * Produces type names and values for analytics in a privacy-aware form. Names in the uipath. or
 * system. namespaces, compared case-insensitively, are kept as they are. Any other name is
 * replaced by an uppercase hex SHA-1 hash of its UTF-8 bytes. GetPrivacyAwareValue sends Type
 * arguments through this naming rule and turns anything else into its ToString text.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace UiPath.Studio.App.Analytics
{
    public static class AnalyticsHelpers
    {
        public static bool IsUiPathRelatedTypeName(string typeName)
        {
            var lower = typeName.ToLowerInvariant();
            return lower.StartsWith("uipath.") || lower.StartsWith("system.");
        }

        public static string GetPrivacyAwareTypeName(Type t)
        {
            if (t == null)
                return null;

            // FullName is null for a generic type parameter, and the string overload then returns
            // an empty string.
            return GetPrivacyAwareTypeName(t.FullName);
        }

        public static string GetPrivacyAwareTypeName(string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
                return string.Empty;

            // The generic arity is cut before the namespace check, so
            // "System.Collections.Generic.List`1[[...]]" becomes "System.Collections.Generic.List"
            // and its argument types are neither shown nor hashed.
            var genericTickPos = typeName.IndexOf('`');
            if (genericTickPos >= 0)
                typeName = typeName.Substring(0, genericTickPos);

            if (!IsUiPathRelatedTypeName(typeName))
            {
                // Not UiPath-provided
                return AnonymizeString(typeName);
            }

            // The full type name is needed, since the assembly it comes from can reveal it
            return typeName;
        }

        public static string AnonymizeString(string whatToAnonymize)
        {
            using (var sha1 = SHA1Factory.GenerateSha1())
            {
                var bytes = Encoding.UTF8.GetBytes(whatToAnonymize);
                var hashedBytes = sha1.ComputeHash(bytes);
                // BitConverter gives pairs such as "0A-FF", and removing the dashes turns that
                // into "0AFF".
                return BitConverter.ToString(hashedBytes).Replace("-", "");
            }
        }

        public static string GetPrivacyAwareValue(object parameter)
        {
            //Type names will be anonymized base on the namespace
            if (parameter is Type type)
                return GetPrivacyAwareTypeName(type);

            return parameter?.ToString();
        }
    }
}
