using System.IO.Abstractions;
using UiPath.Shared;

namespace UiPath.Studio.Shared
{
    public static class FileSystemExtensions
    {
        /// <summary>
        /// Deletes the file if it is there; one that can't be deleted stays, and the answer is false.
        /// </summary>
        public static bool TryDeleteFile(this IFileSystem fileSystem, string path)
        {
            try
            {
                if (fileSystem.File.Exists(path))
                {
                    fileSystem.File.Delete(path);
                }
                return true;
            }
            catch (Exception e) when (e is IOException or UnauthorizedAccessException)
            {
                e.Trace();
                return false;
            }
        }

        /// <summary>
        /// Deletes the folder with all it holds if it is there; one that can't be deleted stays, and the answer is false.
        /// </summary>
        public static bool TryDeleteFolder(this IFileSystem fileSystem, string path)
        {
            try
            {
                if (fileSystem.Directory.Exists(path))
                {
                    fileSystem.Directory.Delete(path, recursive: true);
                }
                return true;
            }
            catch (Exception e) when (e is IOException or UnauthorizedAccessException)
            {
                e.Trace();
                return false;
            }
        }
    }
}
