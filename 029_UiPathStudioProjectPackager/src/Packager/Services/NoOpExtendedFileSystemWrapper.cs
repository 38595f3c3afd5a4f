/*
 * Fills the extended file-system role by exposing the given file system, and it treats every
 * request to begin editing a path as done at once.
 */
using System.IO.Abstractions;
using System.Threading.Tasks;
using UiPath.Studio.Entities.Services;

namespace UiPath.Studio.ProjectPackager.Packager.Services
{
    internal class NoOpExtendedFileSystemWrapper : IExtendedFileSystemWrapper
    {
        public NoOpExtendedFileSystemWrapper(IFileSystem fileSystem)
        {
            FileSystem = fileSystem;
        }

        public IFileSystem FileSystem { get; }
        public Task BeginEditAsync(string path)
        {
            return Task.CompletedTask;
        }
    }
}
