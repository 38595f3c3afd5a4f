/*
 * Deletes a project's compiled artifacts from an output directory, touching only files whose names
 * start with the project name. Files ending in .dll, .pdb or .xml are deleted when they were last
 * written before the age cutoff. Files ending in .txt are deleted regardless of age, but only when
 * the "GenerateSourcesForDebug" profile flag is set. Failed deletions are ignored.
 */
using System;
using System.IO.Abstractions;
using UiPath.Studio.ProjectCompiler.Interfaces;
using UiPath.Studio.Contracts.Profile;

namespace UiPath.Studio.ProjectCompiler.Services
{
    public class ProjectCompilerCleanUpService : IProjectCompilerCleanUpService
    {
        protected readonly IFileSystem _fileSystem;
        protected readonly IProfile _profile;

        public ProjectCompilerCleanUpService(IFileSystem fileSystem, IProfile profile)
        {
            _fileSystem = fileSystem;
            _profile = profile;
        }

        /// <summary>
        /// With olderThanDays at 0 the cutoff is now, so every matching file written before now is
        /// removed. With 7, only files last written more than seven days ago are removed.
        /// </summary>
        public void CleanUp(string projectName, string compilationOutputDirectory, int olderThanDays = 0)
        {
            if (!_fileSystem.Directory.Exists(compilationOutputDirectory))
            {
                return;
            }

            var generateSourcesFlag = _profile.GetFlag("GenerateSourcesForDebug");

            foreach (var file in _fileSystem.Directory.EnumerateFiles(compilationOutputDirectory))
            {
                var fileInfo = _fileSystem.FileInfo.New(file);

                // This is a prefix match, so for a project named "App", files belonging to a
                // project named "AppTools" also match.
                if (fileInfo.Name.StartsWith(projectName))
                {
                    // Extension.Equals is an exact, case-sensitive comparison, so ".DLL" does not
                    // match.
                    if (fileInfo.Extension.Equals(".dll") || fileInfo.Extension.Equals(".pdb") || fileInfo.Extension.Equals(".xml"))
                    {
                        if (fileInfo.LastWriteTime < DateTime.Now.AddDays(-olderThanDays))
                        {
                            TryDeleteFile(file);
                        }
                    }

                    if (generateSourcesFlag && fileInfo.Extension.Equals(".txt"))
                    {
                        TryDeleteFile(file);
                    }
                }
            }
        }

        private void TryDeleteFile(string file)
        {
            try
            {
                // A locked or already removed file is skipped silently, so cleanup continues with
                // the remaining files.
                _fileSystem.File.Delete(file);
            }
            catch
            {
            }
        }
    }
}
