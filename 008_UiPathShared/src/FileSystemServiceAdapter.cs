/*
 * Implements the project model's file system operations by forwarding each one to the matching
 * File, Directory, DirectoryInfo or Path member of an injected System.IO.Abstractions IFileSystem.
 * The model therefore reads and writes the same real or in-memory file system its caller uses. The
 * injected instance is the only state; it is set once and shared by every call, and results and
 * exceptions come from that file system.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;

namespace UiPath.Shared
{
    /// <summary>
    /// The project model's file system operations over an <see cref="IFileSystem"/>, so that the
    /// project model works on the file system its caller was given.
    /// </summary>
    public class FileSystemServiceAdapter : IFileSystemService
    {
        private readonly IFileSystem _fileSystem;

        public FileSystemServiceAdapter(IFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
        }

        public bool FileExists(string path) => _fileSystem.File.Exists(path);

        public bool DirectoryExists(string path) => _fileSystem.Directory.Exists(path);

        public string ReadAllText(string path) => _fileSystem.File.ReadAllText(path);

        public void WriteAllText(string path, string contents) => _fileSystem.File.WriteAllText(path, contents);

        public void CreateDirectory(string path) => _fileSystem.Directory.CreateDirectory(path);

        public FileAttributes GetFileAttributes(string path) => _fileSystem.File.GetAttributes(path);

        /// <summary>
        /// Adds the attributes to those the folder has.
        /// </summary>
        public void SetDirectoryAttributes(string path, FileAttributes attributes)
        {
            var directory = _fileSystem.DirectoryInfo.New(path);
            // OR-ing with the current attributes adds flags and leaves the existing ones set, as
            // FileSystemService does.
            directory.Attributes |= attributes;
        }

        /// <summary>
        /// The full path is resolved by the injected file system's Path, but the trimmed separators
        /// come from the running platform's static System.IO.Path. As in FileSystemService,
        /// trimming keeps a trailing separator from making the folder its own parent.
        /// </summary>
        public string GetParentDirectoryFullName(string path) =>
            _fileSystem.Directory.GetParent(_fileSystem.Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar))?.FullName;

        public IEnumerable<string> GetDirectories(string path) => _fileSystem.Directory.GetDirectories(path);

        public IEnumerable<string> EnumerateDirectories(string path, string searchPattern, SearchOption searchOption) =>
            _fileSystem.Directory.EnumerateDirectories(path, searchPattern, searchOption);

        public IEnumerable<string> EnumerateFiles(string path, string searchPattern, SearchOption searchOption) =>
            _fileSystem.Directory.EnumerateFiles(path, searchPattern, searchOption);

        public IEnumerable<string> GetDirectoryFiles(string path, string searchPattern, SearchOption searchOption) =>
            _fileSystem.Directory.GetFiles(path, searchPattern, searchOption);
    }
}
