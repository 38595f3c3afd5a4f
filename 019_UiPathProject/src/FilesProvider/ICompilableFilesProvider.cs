/*
 * Declares the queries a provider offers over a project's compilable files: all files, C# files
 * and XAML files, each filtered by FileTypeOptions, plus a way to reset any cached results.
 */
using System.Collections.Generic;

namespace UiPath.Project.FilesProvider
{
    public interface ICompilableFilesProvider : IFilesProvider
    {
        IReadOnlyCollection<string> GetFiles(FileTypeOptions excludedFileTypes);

        IReadOnlyCollection<string> GetCSharpFiles(FileTypeOptions excludedFileTypes);

        IReadOnlyCollection<string> GetXamlFiles(FileTypeOptions excludedFileTypes);

        /// <summary>
        /// Unlike GetFiles, the argument here is named as the file types to select rather than the
        /// types to exclude.
        /// </summary>
        IReadOnlyCollection<string> GetFilesByType(FileTypeOptions fileTypes);

        IReadOnlyCollection<string> GetXamlFilesByType(FileTypeOptions fileTypes);

        IReadOnlyCollection<string> GetCSharpFilesByType(FileTypeOptions fileTypes);

        void InvalidateCache();
    }
}
