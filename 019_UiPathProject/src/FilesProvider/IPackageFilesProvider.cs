/*
 * Packaging variant of the file provider, returning project file paths as a sequence with the
 * given file types excluded.
 */
using System.Collections.Generic;

namespace UiPath.Project.FilesProvider
{
    public interface IPackageFilesProvider : IFilesProvider
    {
        IEnumerable<string> GetFiles(FileTypeOptions excludedFileTypes);
    }
}
