using System;

namespace UiPath.Shared
{
    /// <summary>
    /// The string tests of the framework in extension form, so that a null string can be asked too:
    /// <c>name.IsNullOrEmpty()</c>.
    /// </summary>
    public static class StringMethods
    {
        public static bool IsNullOrEmpty(this string value) => string.IsNullOrEmpty(value);

        public static bool IsNullOrWhiteSpace(this string value) => string.IsNullOrWhiteSpace(value);

        public static bool IsNotNullOrEmpty(this string value) => !string.IsNullOrEmpty(value);

        public static bool StartsWithOrdinal(this string value, string prefix) => value != null && value.StartsWith(prefix, StringComparison.Ordinal);

        public static bool EndsWithOrdinal(this string value, string suffix) => value != null && value.EndsWith(suffix, StringComparison.Ordinal);

        /// <summary>
        /// "%TEMP%\out" with the variables of this process put in; null stays null.
        /// </summary>
        public static string ExpandEnvironmentVariables(this string value) => value == null ? null : Environment.ExpandEnvironmentVariables(value);

        /// <summary>
        /// The type named by an assembly-qualified (or core library) type name, or null when it
        /// cannot be found or loaded; a failure to load is traced when <paramref name="traceErrors"/> is set.
        /// </summary>
        public static Type GetTypeSafe(this string typeName, bool traceErrors = true)
        {
            if (string.IsNullOrWhiteSpace(typeName))
                return null;
            try
            {
                return Type.GetType(typeName, throwOnError: false);
            }
            catch (Exception exception)
            {
                if (traceErrors)
                    exception.Trace($"GetTypeSafe {typeName}");
                return null;
            }
        }
    }
}
