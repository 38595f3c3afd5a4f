/*
 * Gives the project model its file system operations through an interface, so that another
 * implementation can stand in. FileSystemService implements them directly over the static
 * System.IO File, Directory, DirectoryInfo and Path members. It holds no state, so its calls need
 * no order, and arguments, results and exceptions pass through from System.IO.
 */
using System.Collections.Generic;
using System.IO;

namespace UiPath.Shared
{
    /// <summary>
    /// The file system operations the project model uses, so that tests can give it another.
    /// </summary>
    public interface IFileSystemService
    {
        bool FileExists(string path);

        bool DirectoryExists(string path);

        string ReadAllText(string path);

        void WriteAllText(string path, string contents);

        void CreateDirectory(string path);

        FileAttributes GetFileAttributes(string path);

        /// <summary>
        /// Both implementations here add the given flags to the folder's current ones, so this call
        /// cannot clear a flag.
        /// </summary>
        void SetDirectoryAttributes(string path, FileAttributes attributes);

        /// <summary>
        /// The full path of the folder that holds the file or folder; null for a root.
        /// </summary>
        string GetParentDirectoryFullName(string path);

        IEnumerable<string> GetDirectories(string path);

        /// <summary>
        /// The Enumerate members yield paths lazily as the caller iterates, so an error such as a
        /// missing folder can surface inside the loop. GetDirectories and GetDirectoryFiles fill an
        /// array first.
        /// </summary>
        IEnumerable<string> EnumerateDirectories(string path, string searchPattern, SearchOption searchOption);

        IEnumerable<string> EnumerateFiles(string path, string searchPattern, SearchOption searchOption);

        IEnumerable<string> GetDirectoryFiles(string path, string searchPattern, SearchOption searchOption);
    }

    public class FileSystemService : IFileSystemService
    {
        public bool FileExists(string path) => File.Exists(path);

        public bool DirectoryExists(string path) => Directory.Exists(path);

        public string ReadAllText(string path) => File.ReadAllText(path);

        public void WriteAllText(string path, string contents) => File.WriteAllText(path, contents);

        public void CreateDirectory(string path) => Directory.CreateDirectory(path);

        public FileAttributes GetFileAttributes(string path) => File.GetAttributes(path);

        /// <summary>
        /// Adds the attributes to those the folder has.
        /// </summary>
        public void SetDirectoryAttributes(string path, FileAttributes attributes)
        {
            var directory = new DirectoryInfo(path);
            // Reading Attributes and OR-ing in the new flags keeps what is already set: a folder
            // with Directory that is given Hidden ends with Directory | Hidden.
            directory.Attributes |= attributes;
        }

        /// <summary>
        /// Trailing separators are trimmed because GetParent treats "C:\a\b\" as having the parent
        /// "C:\a\b"; after trimming, "C:\a\b" gives "C:\a". When GetParent returns null, ?.FullName
        /// keeps the result null.
        /// </summary>
        public string GetParentDirectoryFullName(string path) => Directory.GetParent(Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar))?.FullName;

        public IEnumerable<string> GetDirectories(string path) => Directory.GetDirectories(path);

        public IEnumerable<string> EnumerateDirectories(string path, string searchPattern, SearchOption searchOption) => Directory.EnumerateDirectories(path, searchPattern, searchOption);

        public IEnumerable<string> EnumerateFiles(string path, string searchPattern, SearchOption searchOption) => Directory.EnumerateFiles(path, searchPattern, searchOption);

        public IEnumerable<string> GetDirectoryFiles(string path, string searchPattern, SearchOption searchOption) => Directory.GetFiles(path, searchPattern, searchOption);
    }
}
