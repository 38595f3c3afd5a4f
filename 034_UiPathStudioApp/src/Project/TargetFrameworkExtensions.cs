/*
 * Maps a TargetFramework to moniker strings and to the directory holding its binaries. Legacy is
 * special-cased in both: it uses the plain description and the given directory, while other
 * frameworks use the NuGet framework text and the parent directory.
 */
using System.IO.Abstractions;
using System.Reflection;
using UiPath.NuGet;
using UiPath.Shared;
using UiPath.Studio.Shared.Extensions;

namespace UiPath.Studio.App.Project
{
    public static class TargetFrameworkExtensions
    {
        public static string Moniker(this TargetFramework targetFramework)
        {
            return targetFramework.GetDescription();
        }

        public static string FullMoniker(this TargetFramework targetFramework)
        {
            return targetFramework == TargetFramework.Legacy
                ? targetFramework.Moniker()
                : targetFramework.GetNuGetFramework().ToString();
        }

        public static string GetTargetBinDirectory(this TargetFramework targetFramework, IFileSystem fileSystem, string currentDir = null)
        {
            // With no directory given, the executing assembly's directory is used.
            currentDir ??= fileSystem.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // For non-Legacy frameworks the result ends in "..", left unresolved rather than
            // turned into a full path.
            return targetFramework == TargetFramework.Legacy
                ? currentDir
                : fileSystem.Path.Combine(currentDir, "..");
        }
    }
}
