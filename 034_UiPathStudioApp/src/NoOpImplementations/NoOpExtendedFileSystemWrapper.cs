/*
 * Minimal IExtendedFileSystemWrapper that exposes the given file system unchanged; BeginEditAsync
 * does nothing and completes at once for any path.
 */
using System.IO.Abstractions;
using System.Threading.Tasks;

using UiPath.Studio.Contracts.FileSystem;

namespace UiPath.Studio.App.NoOpImplementations
{
    public sealed class NoOpExtendedFileSystemWrapper : IExtendedFileSystemWrapper
    {
        public NoOpExtendedFileSystemWrapper(IFileSystem fileSystem)
        {
            FileSystem = fileSystem;
        }

        public IFileSystem FileSystem { get; }

        public Task BeginEditAsync(string path) => Task.CompletedTask;
    }
}
