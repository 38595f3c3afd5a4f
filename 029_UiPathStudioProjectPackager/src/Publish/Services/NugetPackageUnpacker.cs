/*
 * Extracts a zip package into a fresh folder under the system temp path and deletes that folder on
 * Dispose. Each Unpack call creates a new GUID-named folder, but only the latest one is
 * remembered, so Dispose removes only that one.
 */
using System;
using System.IO.Abstractions;
using System.Threading.Tasks;
using UiPath.Shared;
using UiPath.Studio.App.FileSystem;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    public sealed class NugetPackageUnpacker : IDisposable
    {
        private readonly IFileSystem _fileSystem;
        private readonly IZipFileService _zipFileService;
        private IDirectoryInfo _tempUnzipFolderInfo;

        public NugetPackageUnpacker(IFileSystem fileSystem, IZipFileService zipFileService)
        {
            _fileSystem = fileSystem;
            _zipFileService = zipFileService;
        }

        public void Dispose()
        {
            TryDeleteTempFolder();
            GC.SuppressFinalize(this);
        }

        public async Task<IDirectoryInfo> Unpack(string inputFile)
        {
            CheckUnpackArguments(inputFile);

            var tempDirectory = _fileSystem.Path.GetTempPath();
            // For example, a temp path of C:\Temp\ gives C:\Temp\UiPath\Studio\Publish\Append\<new
            // GUID>, so each call gets its own folder.
            var tempUnzipFolder = _fileSystem.Path.Combine(
                tempDirectory, "UiPath", "Studio", "Publish", "Append",
                Guid.NewGuid().ToString());
            // Set before extraction, so a failed or partial extraction still leaves the folder
            // where Dispose can find and remove it.
            _tempUnzipFolderInfo = _fileSystem.DirectoryInfo.New(tempUnzipFolder);
            // Extraction runs on a thread-pool thread so that the calling thread is not blocked.
            await Task.Run(() =>
            {
                _zipFileService.ExtractToDirectory(inputFile, tempUnzipFolder);
            });

            return _tempUnzipFolderInfo;
        }

        private static void CheckUnpackArguments(string inputFile)
        {
            if (string.IsNullOrEmpty(inputFile))
            {
                // An empty path also throws ArgumentNullException, not ArgumentException.
                throw new ArgumentNullException(nameof(inputFile));
            }
        }

        private void TryDeleteTempFolder()
        {
            try
            {
                // Delete failures are traced and swallowed, so Dispose does not throw.
                if (_tempUnzipFolderInfo?.Exists == true)
                {
                    _tempUnzipFolderInfo.DeleteWithReadOnlyContent();
                }
            }
            catch (Exception ex)
            {
                ex.Trace("NugetPackageUnpacker: delete temp folder");
            }
        }
    }
}
