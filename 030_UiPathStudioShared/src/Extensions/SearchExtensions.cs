/*
 * Formats a file path relative to the project root as a breadcrumb; for example, "Flows/Main.xaml"
 * becomes "Flows > Main.xaml".
 */
using UiPath.Shared.Extensions;

namespace UiPath.Studio.Shared.Extensions
{
    public static class SearchExtensions
    {
        public static string GetResultDescriptionFilePath(this string filePath, string projectRootPath)
        {
            return filePath.MakeRelative(projectRootPath).Replace("/", " > ");
        }
    }
}
