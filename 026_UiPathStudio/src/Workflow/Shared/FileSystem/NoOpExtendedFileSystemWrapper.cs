/*
 * Passes the given file system through unchanged and treats edit requests as already allowed, with
 * nothing to prepare beforehand.
 */
using System.IO.Abstractions;
using System.Threading.Tasks;
using UiPath.Studio.Contracts.FileSystem;

namespace UiPath.Studio.Workflow.Shared.FileSystem
{
    public sealed class NoOpExtendedFileSystemWrapper : IExtendedFileSystemWrapper
    {
        public NoOpExtendedFileSystemWrapper(IFileSystem fileSystem)
        {
            FileSystem = fileSystem;
        }

        public IFileSystem FileSystem { get; }

        /// <summary>
        /// Finishes immediately for any path, with no check or side effect.
        /// </summary>
        public Task BeginEditAsync(string path)
        {
            return Task.CompletedTask;
        }
    }
}
