/*
 * A proxy and a wrapper both start an edit on a path asynchronously; only the proxy reports
 * success, and only the wrapper exposes an IFileSystem.
 */
using System.IO.Abstractions;
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts.FileSystem
{
    public interface IExtendedFileSystemProxy
    {
        Task<bool> BeginEditAsync(string filePath);
    }

    public interface IExtendedFileSystemWrapper
    {
        IFileSystem FileSystem { get; }

        Task BeginEditAsync(string path);
    }
}
