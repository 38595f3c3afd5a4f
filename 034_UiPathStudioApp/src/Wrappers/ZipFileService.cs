/*
 * Extracts zip archives from a file path or from a stream into a destination directory.
 */
using System.IO.Compression;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.App.Wrappers;

public sealed class ZipFileService : IZipFileService
{
    public void ExtractToDirectory(string sourceArchiveFileName, string destinationDirectoryName)
    {
        // This overload throws if a file being extracted already exists at the destination.
        ZipFile.ExtractToDirectory(sourceArchiveFileName, destinationDirectoryName);
    }

    public void ExtractToDirectory(Stream source, string destinationPath)
    {
        // The archive is opened read-only and disposed at the end of the method, which also closes
        // the source stream.
        using var archive = new ZipArchive(source, ZipArchiveMode.Read);
        archive.ExtractToDirectory(destinationPath);
    }
}
