using System;
using System.Security.Cryptography;
using System.Text;

namespace UiPath.ActivityCompiler.Constants
{
    internal static class NamingConventions
    {
        internal static readonly string UiPath = "UiPath";

        /// <summary>
        /// This class will contain utility methods and constants.
        /// </summary>
        internal static readonly string UtilityClassName = $"Utility_{Guid.NewGuid():N}";

        /// <summary>
        /// This class will contain constant syntaxes that compiler will consume.
        /// These syntaxes are constants, therefore they could be consumed
        /// without being wrapped in methods.
        /// </summary>
        internal const string CompileFlagsClassName = "CompilationFlags";

        internal static string CompileFlagsNamespace(string activityTypeName)
        {
            using (SHA256 sha256 = SHA256.Create())
            {
                string hash = BitConverter.ToString(sha256.ComputeHash(Encoding.UTF8.GetBytes(activityTypeName)))
                    .Replace("-", "")
                    .Substring(0, 8);
                return $"__{activityTypeName}_{hash}__";
            }
        }

        #region Constants that will be consumed by the compiler.

        internal const string EnableCurrentDirWrapperCompileFlag = "EnableCurrentDirectoryWrapper";

        internal static string CurrentDirWrapperCompileFlagValue(string activityTypeName) =>
            $"{CompileFlagsNamespace(activityTypeName)}.{CompileFlagsClassName}.{EnableCurrentDirWrapperCompileFlag}";

        #endregion
    }
}
