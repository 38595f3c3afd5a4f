/*
 * String extensions for file paths: case-insensitive extension checks, and resolving a possibly
 * relative path against a root directory.
 */
using System;
using System.IO.Abstractions;

using UiPath.Shared.Extensions;

namespace UiPath.Studio.Plugin.Workflow.Shared.Extensions
{
    public static class FilePathExtensions
    {
        public static bool HasExtension(this string filePath, string fileExtension)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }

            // GetExtension keeps the leading dot, so fileExtension must include it; "Main.XAML"
            // with ".xaml" compares equal.
            return string.Compare(System.IO.Path.GetExtension(filePath), fileExtension, StringComparison.InvariantCultureIgnoreCase) == 0;
        }

        public static bool HasWorkflowExtension(this string filePath) => filePath.HasExtension(".xaml");
        public static bool HasCSharpExtension(this string filePath) => HasExtension(filePath, ".cs");

        public static string GetFullPathRelativeTo(this string path, string root, PathBase pathService)
        {
            // Checked first, so a null root returns path unchanged even when path is blank.
            if (root is null)
            {
                return path;
            }

            // Blank input or a lone backslash, e.g. " \ ", resolves to root.
            if (string.IsNullOrWhiteSpace(path) || path.Trim() == @"\")
            {
                return root;
            }

            if (root.IsPathBaseOf(path))
            {
                return path;
            }

            return pathService.Combine(root, path);
        }
    }
}
