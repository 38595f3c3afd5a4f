/*
 * String helpers for file paths: case-insensitive extension checks, resolving a path against a
 * root, and expanding %NAME% environment references. GetExpandedPath returns null, empty and
 * URL-like paths (anything containing "://") untouched. Otherwise it collects the names found
 * between pairs of percent signs. Each name is replaced with its value from the supplied
 * dictionary, or else from the process environment. USERNAME values are reduced to the bare
 * account name before substitution.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Text.RegularExpressions;
using UiPath.Shared.Extensions;

namespace UiPath.Studio.Contracts.Utils
{
    public static class FilePathExtensions
    {
        public static bool HasExtension(this string filePath, string fileExtension)
        {
            if (string.IsNullOrEmpty(filePath)) return false;

            var extension = Path.GetExtension(filePath);

            // Path.GetExtension includes the leading dot, so fileExtension must include it too, as
            // WorkflowExtension does. Case is ignored, so "Main.XAML" matches.
            return string.Compare(extension, fileExtension, StringComparison.InvariantCultureIgnoreCase) == 0;
        }

        public const string WorkflowExtension = ".xaml";

        public static bool HasWorkflowExtension(this string filePath)
            => filePath.HasExtension(WorkflowExtension);

        public static bool HasCSharpExtension(this string filePath)
            => filePath.HasExtension(".cs");
        
        /// <summary>
        /// A null root returns path unchanged, even when path is null. A blank path or a lone
        /// backslash returns root. A path already under root, as judged by IsPathBaseOf, is
        /// returned as is. Anything else is joined to root through the supplied PathBase.
        /// </summary>
        public static string GetFullPathRelativeTo(this string path, string root, PathBase pathService)
        {
            if(root == null)
            {
                return path;
            }

            if (string.IsNullOrWhiteSpace(path) || path.Trim() == "\\")
            {
                return root;
            }

            if(PathExtensions.IsPathBaseOf(root, path))
            {
                return path;
            }

            return pathService.Combine(root, path);
        }

        private static bool TryGetEnvironmentVariables(string path, out HashSet<string> envVariables)
        {
            var startIndex = -1;
            envVariables = null;

            // Percent signs are paired in order of appearance: one opens a name and the next
            // closes it. "%A%\x\%B%" yields A and B, and "%%" yields an empty name. In "a%b%c%d"
            // only b is found, because the third % opens a name that never closes.
            for (var i = path.IndexOf('%'); i != -1; i = path.IndexOf('%', i + 1))
            {
                if (startIndex == -1)
                {
                    startIndex = i + 1;
                }
                else
                {
                    if (envVariables == null)
                    {
                        envVariables = new HashSet<string>();
                    }

                    envVariables.Add(path.Substring(startIndex, i - startIndex));
                    startIndex = -1;
                }
            }

            return envVariables != null && envVariables.Count > 0;
        }

        private static string SanitizeUsername(string userName)
        {
            var indexOfDomain = userName.LastIndexOfAny(new[] { '\\', '/' });
            var indexOfDomainFromEmail = userName.IndexOf('@');

            if (indexOfDomainFromEmail == -1)
            {
                indexOfDomainFromEmail = userName.Length;
            }

            return userName.Substring(indexOfDomain + 1, indexOfDomainFromEmail - indexOfDomain - 1);
        }
        
        private static string GetPathWithExpandedVariables(string path, HashSet<string> envVariables, Dictionary<string, string> environment = null)
        {
            if (envVariables == null)
            {
                return path;
            }

            var variableValue = string.Empty;

            foreach (var variable in envVariables)
            {
                // The supplied dictionary wins over the process environment. A name found in
                // neither, or mapped to null, leaves its %NAME% text in the path.
                if (environment == null || !environment.TryGetValue(variable, out variableValue))
                {
                    variableValue = Environment.GetEnvironmentVariable(variable);
                }
                
                if (variableValue == null)
                    continue;
                
                // ToUpper makes the USERNAME check case-insensitive, so "%username%" is sanitized
                // too.
                if (variable.ToUpper().Equals("USERNAME"))
                {
                    variableValue = SanitizeUsername(variableValue);
                }

                // Names are kept case-sensitively and replaced by exact spelling, so "%Temp%" and
                // "%TEMP%" are separate entries.
                path = path.Replace($"%{variable}%", variableValue);
            }

            return path;
        }

        public static string GetExpandedPath(this string path, Dictionary<string, string> environment = null)
        {
            if (string.IsNullOrEmpty(path) || Regex.IsMatch(path, "^.*\\:\\/\\/.*$") ||
                !TryGetEnvironmentVariables(path, out var envVariables)) return path;

            return GetPathWithExpandedVariables(path, envVariables, environment);
        }
    }
}
