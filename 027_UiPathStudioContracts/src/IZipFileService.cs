/*
 * Extracts a zip archive, from a file path or a stream, into a destination directory.
 */
using System.IO;

namespace UiPath.Studio.Contracts
{
    public interface IZipFileService
    {
        void ExtractToDirectory(string sourceArchiveFileName, string destinationDirectoryName);
        void ExtractToDirectory(Stream source, string destinationPath);
    }
}
