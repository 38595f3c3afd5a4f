using System;
using System.IO;
using System.IO.Abstractions;

namespace UiPath.Studio.Shared
{
    public static class FileSystemExtensions
    {
        /// <summary>
        /// True when the folder exists; a path that can't be asked about (malformed, no access) counts as missing.
        /// </summary>
        public static bool CheckDirectoryExists(this IFileSystem fileSystem, string path)
        {
            try
            {
                return !string.IsNullOrWhiteSpace(path) && fileSystem.Directory.Exists(path);
            }
            catch (Exception e) when (e is IOException or UnauthorizedAccessException or ArgumentException or NotSupportedException)
            {
                return false;
            }
        }

        public static bool CheckDirectoryExists(this string path, IFileSystem fileSystem) => fileSystem.CheckDirectoryExists(path);

        public static void EnforceDirectory(this IFileSystem fileSystem, string directory)
        {
            if (!fileSystem.Directory.Exists(directory))
                fileSystem.Directory.CreateDirectory(directory);
        }

        /// <summary>
        /// Creates the folder that will hold the file, where it is missing.
        /// </summary>
        public static void EnforcePathDirectory(this IFileSystem fileSystem, string filePath)
        {
            var directory = fileSystem.Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(directory))
                fileSystem.EnforceDirectory(directory);
        }

        /// <summary>
        /// Deletes the file if it is there; a failure is traced, not thrown. True when the file is gone.
        /// </summary>
        public static bool TryDeleteFile(this IFileSystem fileSystem, string filePath)
        {
            try
            {
                if (fileSystem.File.Exists(filePath))
                    fileSystem.File.Delete(filePath);
                return true;
            }
            catch (Exception e) when (e is IOException or UnauthorizedAccessException or ArgumentException or NotSupportedException)
            {
                System.Diagnostics.Trace.TraceWarning($"Could not delete {filePath}: {e.Message}");
                return false;
            }
        }

        /// <summary>
        /// Deletes the folder with all it holds if it is there; a failure is traced, not thrown. True when the folder is gone.
        /// </summary>
        public static bool TryDeleteFolder(this IFileSystem fileSystem, string directory)
        {
            try
            {
                if (fileSystem.Directory.Exists(directory))
                    fileSystem.Directory.Delete(directory, recursive: true);
                return true;
            }
            catch (Exception e) when (e is IOException or UnauthorizedAccessException or ArgumentException or NotSupportedException)
            {
                System.Diagnostics.Trace.TraceWarning($"Could not delete {directory}: {e.Message}");
                return false;
            }
        }

        /// <summary>
        /// Copies a folder with its subfolders, leaving out the folders and files the filters pick;
        /// a file already at the destination is replaced only when overwrite is set.
        /// </summary>
        public static void DirectoryCopy(this IFileSystem fileSystem, string source, string destination,
            Func<IDirectoryInfo, bool> isDirectoryFiltered, Func<IFileInfo, bool> isFileFiltered, bool overwrite)
        {
            var directory = fileSystem.DirectoryInfo.New(source);
            fileSystem.EnforceDirectory(destination);

            foreach (var file in directory.GetFiles())
            {
                var target = fileSystem.Path.Combine(destination, file.Name);
                if (isFileFiltered?.Invoke(file) == true || (!overwrite && fileSystem.File.Exists(target)))
                    continue;
                file.CopyTo(target, overwrite);
            }

            foreach (var subDirectory in directory.GetDirectories())
            {
                if (isDirectoryFiltered?.Invoke(subDirectory) == true)
                    continue;
                fileSystem.DirectoryCopy(subDirectory.FullName, fileSystem.Path.Combine(destination, subDirectory.Name), isDirectoryFiltered, isFileFiltered, overwrite);
            }
        }
    }
}
