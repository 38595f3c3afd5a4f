using System.IO.Abstractions;

namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// The file system together with the application's access, editing and trash operations on it.
    /// </summary>
    public interface IExtendedFileSystem : IFileSystem, FileSystem.IFileSystemOperations
    {
    }
}
