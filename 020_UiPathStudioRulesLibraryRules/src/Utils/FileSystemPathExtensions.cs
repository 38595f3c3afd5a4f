using System.IO.Abstractions;

namespace UiPath.Studio.RulesLibrary.Rules.Utils;

/// <summary>
/// Project folders as the workflow counters name them: paths relative to the project directory.
/// </summary>
internal static class FileSystemPathExtensions
{
    internal static string GetDirectoryName(this string path, IFileSystem fileSystem) =>
        string.IsNullOrEmpty(path) ? null : fileSystem.Path.GetDirectoryName(path);

    /// <summary>Every folder under the project directory, relative to it.</summary>
    internal static IEnumerable<string> GetDirectoryNames(this string projectDirectoryPath, IFileSystem fileSystem) =>
        fileSystem.Directory.GetDirectories(projectDirectoryPath, "*", SearchOption.AllDirectories)
            .Select(directory => fileSystem.Path.GetRelativePath(projectDirectoryPath, directory));

    /// <summary>The folder of a project file relative to the project directory; null for a file at the root.</summary>
    internal static string GetFileDirectory(this string filePath, string projectDirectoryPath, IFileSystem fileSystem)
    {
        var directory = fileSystem.Path.GetDirectoryName(fileSystem.Path.GetFullPath(filePath, projectDirectoryPath));
        var relative = fileSystem.Path.GetRelativePath(projectDirectoryPath, directory);
        return relative == "." ? null : relative;
    }
}
