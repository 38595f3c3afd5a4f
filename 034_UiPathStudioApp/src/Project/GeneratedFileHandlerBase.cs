/*
 * Resolves package ids to paths and keeps a registry of generated-file handlers. It also gives
 * handlers a base class that writes a generated file under the project directory only when its
 * content must change. A subclass supplies File and GetContent. Execute hashes the new content and
 * compares it with one cached signature of content hash plus last write time, so an untouched file
 * is skipped without reading it. With no cache it compares the file text instead, then checks edit
 * permission, and each write or skip re-caches the signature.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.FileSystem;
using UiPath.Studio.Shared.Utilities;
using UiPath.Studio.Workflow.Shared.Project;

namespace UiPath.Studio.App.Project
{
    public sealed class ProjectRestoreContext : IPackagePathResolver, IProjectRestoreContext
    {
        public required IReadOnlyCollection<ExtendedPackage> Packages { get; init; }
        public required ISet<string> UnresolvedPackages { get; init; }

        public string GetPackagePath(string packageId)
        {
            // Matches Package.Id with ordinal, case-sensitive string equality and takes the first
            // match.
            return Packages.FirstOrDefault(p => p.Package.Id == packageId).FullPath;
        }
    }

    public sealed class StudioProjectPackagePathResolver : IPackagePathResolver
    {
        private readonly IProject _project;

        public StudioProjectPackagePathResolver(IProject project)
        {
            _project = project;
        }

        public string GetPackagePath(string packageId)
        {
            // Returns null when AllPackages is null or no package has the id.
            return _project.AllPackages?
                           .FirstOrDefault(p => p.Id == packageId)?
                           .FullPath;
        }
    }
    
    public sealed class GeneratedFilesRegistry : IGeneratedFilesRegistry
    {
        private readonly List<IGeneratedProjectFileHandler> _files = new(0);

        public void Register(IGeneratedProjectFileHandler handler)
        {
            _files.Add(handler);
        }

        public IReadOnlyCollection<IGeneratedProjectFileHandler> GetHandlers()
        {
            // Returns the list itself, so handlers registered later appear to anyone holding it;
            // duplicates are kept in registration order.
            return _files;
        }

        public IEnumerable<GeneratedProjectFile> GetFiles()
        {
            return _files.Select(s => s.File);
        }
    }

    public abstract class GeneratedFileHandlerBase : IGeneratedProjectFileHandler
    {
        private readonly IExtendedFileSystem _fileSystem;
        
        /// <summary>
        /// One signature per handler, not keyed by path; it matches only when both the content hash
        /// and the file's current last write time equal the cached ones.
        /// </summary>
        private FileSignature _lastKnownFileSignature;
        /// <summary>
        /// Records compare by value, so the == in HasSameKnownSignature compares hash text and
        /// timestamp.
        /// </summary>
        private record FileSignature(FileContentHash FileHash, DateTime LastWriteTimeUtc);
        private record FileContentHash(string FileHash);

        public abstract GeneratedProjectFile File { get; }

        protected abstract Task<string> GetContent(IProject project);
        
        protected GeneratedFileHandlerBase(IExtendedFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
            UpdateBehaviors = [];
        }

        public virtual IProjectFileUpdateBehavior[] UpdateBehaviors { get; }

        public virtual async Task<GenerateProjectFileResult> Execute(IProject project)
        {
            var filePath = Path.Combine(project.Directory, this.File.RelativePath);
            var fileExists = _fileSystem.File.Exists(filePath);
            var newContent = await GetContent(project);

            // Handler decided it doesn't want to produce the file here
            if (newContent == null)
                return new GenerateProjectFileResult(filePath);

            var newContentHash = GetContentHash(newContent);

            if (!fileExists)
            {
                return WriteFileAndCacheSignature(filePath, fileExists, newContent, newContentHash);
            }

            //Check cached LastWriteTimeUtc and content hash
            if (HasSameKnownSignature(filePath, newContentHash))
            {
                // Example: after a write, a second Execute with the same content on the untouched
                // file lands here without reading it; an edit to the file changes its last write
                // time and the check misses.
                return new GenerateProjectFileResult(filePath);
            }

            // Double check the exact byte content when cache is empty
            if (_lastKnownFileSignature == null && HasSameContent(filePath, newContent))
            {
                //warm up the cache if we just got empty cache
                CacheSignature(filePath, newContentHash);
                // Reached only with an empty cache; once a signature is cached, a miss goes
                // straight to the permission check and the file is never read.
                return new GenerateProjectFileResult(filePath);
            }

            // Check whether we have permission to override content
            var editDeniedReason = GetEditDeniedReason(filePath);
            if (editDeniedReason != null)
            {
                // Caching the denied file's signature lets later runs skip it while the file and
                // content stay unchanged; with a cache already set, each run checks permission
                // again.
                if (_lastKnownFileSignature == null)
                {
                    //Fretting won't help, let's cache and stop checking that file
                    CacheSignature(filePath, newContentHash);
                }
                // The two flags that WriteFileAndCacheSignature sets are false here, and the
                // denial reason is returned.
                return new GenerateProjectFileResult(filePath, false, false, editDeniedReason);
            }

            // File update is required
            return WriteFileAndCacheSignature(filePath, fileExists, newContent, newContentHash);
        }

        private GenerateProjectFileResult WriteFileAndCacheSignature(string filePath, bool fileExists, string newContent, FileContentHash newContentHash)
        {
            _fileSystem.File.WriteAllText(filePath, newContent);
            // Caching after the write records the new last write time, so the next Execute matches
            // without reading the file.
            CacheSignature(filePath, newContentHash);
            return new GenerateProjectFileResult(filePath, true, !fileExists, null);
        }

        private string GetEditDeniedReason(string filePath)
        {
            var fileInfo = _fileSystem.FileInfo.New(filePath);
            // The first result that disallows editing supplies the reason; null means no denial
            // was found.
            var editingStatusResult = _fileSystem.IsEditingAllowed((FileSystemInfoBase)fileInfo).FirstOrDefault(r => !r.IsEditingAllowed);
            return editingStatusResult?.Reason;
        }

        private bool HasSameContent(string filePath, string newContent)
        {
            return _fileSystem.File.ReadAllText(filePath, Encoding.UTF8) == newContent;
        }

        private bool HasSameKnownSignature(string filePath, FileContentHash newContentHash)
        {
            return _lastKnownFileSignature != null && _lastKnownFileSignature == CreateSignature(filePath, newContentHash);
        }

        private void CacheSignature(string filePath, FileContentHash hash)
        {
            _lastKnownFileSignature = CreateSignature(filePath, hash);
        }

        private FileSignature CreateSignature(string filePath, FileContentHash hash)
        {
            var fileInfo = _fileSystem.FileInfo.New(filePath);
            return new FileSignature(hash, fileInfo.LastWriteTimeUtc);
        }

        private static FileContentHash GetContentHash(string fileContent)
        {
            return new FileContentHash(HashUtils.ComputeSHA256Hash(fileContent));
        }
    }
}
