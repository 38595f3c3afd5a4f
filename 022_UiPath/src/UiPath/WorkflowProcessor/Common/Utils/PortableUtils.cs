/*
 * Adapts path separators and line endings to the operating system the process runs on. IsWindows
 * is computed once when the class is first used.
 */
using System;
using System.Resources;
using System.Text.RegularExpressions;

namespace UiPath.WorkflowProcessor.Common.Utils
{
    public static class PortableUtils
    {

        public static bool IsWindows = System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows);
        /// <summary>
        /// On Windows '/' becomes '\'; elsewhere '\' becomes '/'.
        /// </summary>
        public static string FixPathSeparators(this string path)
        {
            return path.Replace(IsWindows ? System.IO.Path.AltDirectorySeparatorChar : '\\', System.IO.Path.DirectorySeparatorChar);
        }

        public static string ToWindowsLineEndings(this string path)
        {
            if (IsWindows || path == null)
            {
                return path;
            }

            // A single pass misses the second of two adjacent newlines because the regex has
            // consumed the character before it, so "a\n\nb" gives "a\r\n\nb" and the second pass
            // completes it to "a\r\n\r\nb".
            return LFtoCRLF(LFtoCRLF(path));
        }

        private static string LFtoCRLF(string input)
        {
            // CRLF will be replaced with CRLF (no change), \n will be replaced with \r\n
            return Regex.Replace(input, @"(^|[^\r])\n", "$1" + "\r\n");
        }

    }
}
