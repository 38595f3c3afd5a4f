/*
 * Reads an existing .nupkg for appending. It checks that the file exists, unpacks it to a
 * temporary folder, wraps the package's contentFiles folder as a file group and reads the tags
 * from its nuspec. The result points into the unpacked folder, which Dispose deletes through the
 * unpacker, so callers must use the result before they dispose the session.
 */
using System;
using System.IO.Abstractions;
using System.Linq;
using System.Threading.Tasks;
using UiPath.Project;
using UiPath.Shared;
using UiPath.Studio.App.FileSystem;
using UiPath.Studio.Contracts;
using UiPath.Studio.ProjectPackager.LocalizationResources;
using UiPath.Studio.ProjectPackager.Wrappers;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    public sealed class NugetPackageAppendSession : INugetPackageAppendSession, IDisposable
    {
        public const string NugetContentFilesFolder = "contentFiles";

        private readonly string _targetNugetPackage;
        private readonly IFileSystem _fileSystem;
        private readonly IZipFileService _zipFileService;
        private readonly PackageArchiveReaderWrapper.Factory _packageReaderFactory;
        /// <summary>
        /// Created in Execute, so disposing before Execute deletes nothing.
        /// </summary>
        private NugetPackageUnpacker _unpacker;

        public NugetPackageAppendSession(string targetNugetPackage,
            IFileSystem fileSystem, IZipFileService zipFileService,
            PackageArchiveReaderWrapper.Factory packageReaderFactory)
        {
            _targetNugetPackage = targetNugetPackage;
            _fileSystem = fileSystem;
            _zipFileService = zipFileService;
            _packageReaderFactory = packageReaderFactory;
        }

        public async Task<NugetPackageAppendResult> Execute()
        {
            if (!_fileSystem.File.Exists(_targetNugetPackage))
            {
                // The missing path is appended to the localized message so the user can see which
                // package was not found.
                throw new RecoverableException(ExceptionMessages.FileNotFound + $" ({_targetNugetPackage})");
            }

            _unpacker = new NugetPackageUnpacker(_fileSystem, _zipFileService);
            var tempDir = await _unpacker.Unpack(_targetNugetPackage);
            // Only a top-level folder named contentFiles is used; without one, null is returned,
            // and the temp folder still remains until Dispose.
            var folder = tempDir.EnumerateDirectories(NugetContentFilesFolder).FirstOrDefault();
            if (folder is null)
            {
                System.Diagnostics.Trace.TraceWarning("Unpack nuget package: no lib folder");
                return null;
            }

            var group = NugetFileGroupFactory.CreateFromDirectory(folder);
            // The nuspec is read from the original package file, not from the unpacked copy; the
            // reader is disposed when Execute ends.
            using var reader = _packageReaderFactory(_targetNugetPackage);
            var nuspec = await reader.GetNuspecReaderAsync(System.Threading.CancellationToken.None);
            // Split on single spaces, so "a b" gives two tags, while consecutive spaces produce
            // empty entries.
            var tags = nuspec.GetTags().Split(' ');
            return new NugetPackageAppendResult
            {
                Group = group,
                TempUnpackDir = tempDir,
                Tags = tags
            };
        }

        public void Dispose()
        {
            _unpacker?.Dispose();
        }

        /// <summary>
        /// Lets callers create one session per package path through dependency injection.
        /// </summary>
        public delegate INugetPackageAppendSession Factory(string targetNugetPackage);
    }
}
