/*
 * Lists a workflow project's files as paths relative to the project folder, then turns them into
 * full paths. Compilable files (.xaml and .cs) come from a lazily cached scan. Package files come
 * from a fresh scan on every call. File categories named in a FileTypeOptions, such as
 * in-progress, ignored, test case, template and private files, are built from project metadata.
 * Depending on the method, they are either returned or subtracted from the scan. SetProject must
 * be called before any listing; it captures the metadata and resets the cache. Each scan also
 * rebuilds the list of generated files, which is appended according to LocalGeneratedFiles.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UiPath.Project.ProjectData.Metadata;
using UiPath.Shared;
using UiPath.Shared.Extensions;

namespace UiPath.Project.FilesProvider
{
    public class FilesProvider : ICompilableFilesProvider, IPackageFilesProvider
    {
        private readonly IFileSystemService _fileSystem;

        // Temporal XAML files are created by the Visual Basic compiler. The file name contains a
        // '~' prefix for a short duration.
        // https://stackoverflow.com/questions/46161267/temporary-xaml-file-generated-by-vb-compiler-in-design-time-in-visual-studio
        private static readonly Regex TempXamlFilePattern = new Regex(@"^~.*\.xaml$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Snapshot of the project's file metadata taken in SetProject; it is null when
        /// DesignOptions or its FileInfoCollection is missing, so every category lookup null-checks
        /// it.
        /// </summary>
        private ProjectFileInfo[] _projectFileInfos;

        /// <summary>
        /// Full paths found under the generated and local-data folders, rebuilt as a side effect of
        /// each GetAllProjectFiles run (the package scan puts the previous list back); it stays null
        /// until the first scan, which is why every reader coalesces it to an empty array.
        /// </summary>
        private IEnumerable<string> _generatedFiles;

        /// <summary>
        /// Top-level folders skipped only by the compilable-file scan; the package scan passes no
        /// exclusions, so their contents get packaged.
        /// </summary>
        private static readonly string[] DefaultCompilableFilesExcludedRootFolders =
        {
            ".local",
            ".screenshots",
            ".git",
            ".svn",
            ".objects",
            ".variations"
        };

        // Compiler generated folders have no reason to exist outside a project .local folder,
        // but this can happen in alpha versions, so we exclude them from file search.
        private static readonly string AlwaysExcludedSubdirectoryPrefix
            = Path.Combine(".local", "Compiler") + Path.DirectorySeparatorChar;

        private IWorkflowProject _project;

        /// <summary>
        /// Cached relative .xaml/.cs paths; it is empty until SetProject calls InvalidateCache, and
        /// then it is filled on the first read of Value.
        /// </summary>
        private Lazy<string[]> _allCompilableProjectFiles;

        public FilesProvider(IFileSystemService fileSystem)
        {
            _fileSystem = fileSystem;
            _allCompilableProjectFiles = new Lazy<string[]>(() => Array.Empty<string>());
        }

        public IReadOnlyCollection<ProjectFileInfo> ProjectFilesInfo => _projectFileInfos;

        public void SetProject(IWorkflowProject project)
        {
            _project = project;
            _projectFileInfos = project.DesignOptions?.FileInfoCollection?.ToArray();
            InvalidateCache();
        }

        #region IPackageFilesProvider

        /// <summary>
        /// Scans every extension on each call instead of using the cache, so .local content is
        /// included; only its Compiler subfolder is dropped by the prefix check.
        /// </summary>
        IEnumerable<string> IPackageFilesProvider.GetFiles(FileTypeOptions excludedFileTypes)
        {
            var compilableGeneratedFiles = _generatedFiles;
            try
            {
                return FilterExcludedTypes(GetAllProjectFiles(Enumerable.Empty<string>(), "*.*"), excludedFileTypes);
            }
            finally
            {
                _generatedFiles = compilableGeneratedFiles;
            }
        }

        #endregion

        #region ICompilableFilesProvider

        IReadOnlyCollection<string> ICompilableFilesProvider.GetFilesByType(FileTypeOptions fileTypes)
        {
            // Here the options choose categories to include: the result is the category file names
            // from metadata, not a disk scan, plus generated files when LocalGeneratedFiles is
            // set; those generated files are the ones from the most recent compilable-file scan.
            return GetFilesByTypeInternal(fileTypes)
                    .FilterFiles(fileTypes.FilteredItems)
                    .WithFullPath(_project?.ProjectDirectory)
                    .Concat((fileTypes.LocalGeneratedFiles ? _generatedFiles : Array.Empty<string>()) ?? Array.Empty<string>())
                    .ToList();
        }

        /// <summary>
        /// Same as GetFilesByType, keeping only paths ending in .xaml, generated ones included.
        /// </summary>
        IReadOnlyCollection<string> ICompilableFilesProvider.GetXamlFilesByType(FileTypeOptions fileTypes)
        {
            return GetFilesByTypeInternal(fileTypes)
                .FilterFiles(fileTypes.FilteredItems)
                .WithFullPath(_project?.ProjectDirectory)
                .Concat((fileTypes.LocalGeneratedFiles ? _generatedFiles : Array.Empty<string>()) ?? Array.Empty<string>())
                .HasExtension(".xaml")
                .ToList();
        }

        /// <summary>
        /// Same as GetFilesByType, keeping only paths ending in .cs, generated ones included.
        /// </summary>
        IReadOnlyCollection<string> ICompilableFilesProvider.GetCSharpFilesByType(FileTypeOptions fileTypes)
        {
            return GetFilesByTypeInternal(fileTypes)
                .FilterFiles(fileTypes.FilteredItems)
                .WithFullPath(_project?.ProjectDirectory)
                .Concat((fileTypes.LocalGeneratedFiles ? _generatedFiles : Array.Empty<string>()) ?? Array.Empty<string>())
                .HasExtension(".cs")
                .ToList();
        }

        /// <summary>
        /// Here the options name categories to remove from the cached scan; the first call after
        /// InvalidateCache triggers the disk scan.
        /// </summary>
        IReadOnlyCollection<string> ICompilableFilesProvider.GetFiles(FileTypeOptions excludedFileTypes) =>
            FilterExcludedTypes(_allCompilableProjectFiles.Value, excludedFileTypes);

        IReadOnlyCollection<string> ICompilableFilesProvider.GetCSharpFiles(FileTypeOptions excludedFileTypes)
        {
            var csharpFiles = new List<string>();

            csharpFiles.AddRange(FilterExcludedTypes(_allCompilableProjectFiles.Value, excludedFileTypes)
                .HasExtension(".cs"));

            return csharpFiles;
        }

        IReadOnlyCollection<string> ICompilableFilesProvider.GetXamlFiles(FileTypeOptions excludedFileTypes)
        {
            var xamlFiles = new List<string>();

            xamlFiles.AddRange(FilterExcludedTypes(_allCompilableProjectFiles.Value, excludedFileTypes)
                .HasExtension(".xaml"));

            return xamlFiles;
        }

        #endregion

        /// <summary>
        /// Swapping in a new Lazy makes the next compilable-file request rescan the disk;
        /// collections already handed out are not changed.
        /// </summary>
        public void InvalidateCache() =>
              _allCompilableProjectFiles = new Lazy<string[]>(
                () => GetAllProjectFiles(
                    DefaultCompilableFilesExcludedRootFolders,
                    "*.xaml | *.cs"));

        private string[] GetAllProjectFiles(IEnumerable<string> excludedRootFolders, string fileSearchPatterns)
        {
            // Guards every listing made before SetProject, or for a project without a directory.
            if (_project?.ProjectDirectory == null)
            {
                throw new InvalidOperationException("Project directory is not set.");
            }

            var result = new List<string>();

            // Add non directory project files:
            result.AddRange(_fileSystem
               .GetEnumeratedFiles(_project.ProjectDirectory, fileSearchPatterns)
               .Select(f => Path.GetFileName(f))
               .Where(f => !TempXamlFilePattern.IsMatch(f)));

            // Excluded folders are matched against the bare folder name with the default
            // case-sensitive comparison, so ".Git" would not be skipped.
            var directoryNames = _fileSystem.GetDirectories(_project.ProjectDirectory)
                 .Select(f => Path.GetFileName(f))
                 .Where(f => !excludedRootFolders.Contains(f));

            // Add project directories recursively:
            foreach (var directoryName in directoryNames)
            {
                string directoryFullPath = Path.Combine(_project.ProjectDirectory, directoryName);

                result.AddRange(_fileSystem
                    .GetEnumeratedFiles(directoryFullPath, fileSearchPatterns, SearchOption.AllDirectories)
                    .Where(f => !TempXamlFilePattern.IsMatch(Path.GetFileName(f)))
                    .Select(RemoveProjectFolderPath)
                    .Where(f => !f.StartsWith(AlwaysExcludedSubdirectoryPrefix, StringComparison.OrdinalIgnoreCase)));
            }

            // Add local generated directories' files recursively:
            _generatedFiles = Enumerable.Empty<string>();
            if (_project != null)
            {
                foreach (var folder in new[]
                {
                    _project.GeneratedContentDirectory,
                    Path.Combine(_project.LocalDataDirectory, "generated"),
                    Path.Combine(_project.LocalDataDirectory, ".codedworkflows"),
                    Path.Combine(_project.LocalDataDirectory, "install")
                })
                {
                    if (!string.IsNullOrEmpty(folder) && _fileSystem.DirectoryExists(folder))
                    {
                        _generatedFiles = _generatedFiles
                            .Concat(_fileSystem
                                .GetEnumeratedFiles(folder, fileSearchPatterns, SearchOption.AllDirectories)
                                .Where(f => !TempXamlFilePattern.IsMatch(Path.GetFileName(f))));
                    }
                }

                // Materialising the list stops later readers from enumerating the disk again
                // through the deferred Concat chain.
                _generatedFiles = _generatedFiles.ToList();
            }

            return result.ToArray();
        }

        /// <summary>
        /// Assumes ProjectDirectory has no trailing separator: with "C:\P" (length 4),
        /// "C:\P\Sub\a.xaml" becomes Substring(5) = "Sub\a.xaml".
        /// </summary>
        private string RemoveProjectFolderPath(string filePath)
        {
            // project folder +1 to remove the \ char
            return filePath.Substring(_project.ProjectDirectory.Length + 1);
        }

        /// <summary>
        /// The comparison with the categories is made on relative paths and ignores case; Except
        /// also removes duplicate paths. Generated files are appended only when LocalGeneratedFiles
        /// is false, which is the reverse of GetFilesByType.
        /// </summary>
        private IReadOnlyCollection<string> FilterExcludedTypes(IEnumerable<string> targetFiles, FileTypeOptions excludedFileTypes)
        {
            return targetFiles
                .FilterFiles(excludedFileTypes.FilteredItems)
                .Except(GetFilesByTypeInternal(excludedFileTypes), StringComparer.InvariantCultureIgnoreCase)
                .WithFullPath(_project?.ProjectDirectory)
                .Concat((excludedFileTypes.LocalGeneratedFiles ? Array.Empty<string>() : _generatedFiles) ?? Array.Empty<string>())
                .ToList();
        }

        /// <summary>
        /// Gathers relative file names for each category switched on, taken from metadata and
        /// project options rather than from the disk.
        /// </summary>
        private IEnumerable<string> GetFilesByTypeInternal(FileTypeOptions fileTypes)
        {
            var files = Enumerable.Empty<string>();

            if (fileTypes.InProgress)
            {
                var inProgressProjectFilesWithInfo = _projectFileInfos?.
                    Where(s => s is IHasEditingStatus fi && fi.EditingStatus == EditingStatus.InProgress)?
                    .Select(s => s.FileName);

                if (inProgressProjectFilesWithInfo != null)
                {
                    files = files.Concat(inProgressProjectFilesWithInfo);
                }
            }

            // Ignored files count only when the project stores them as a HashSet<string>; any
            // other collection type contributes nothing.
            if (fileTypes.Ignored && _project?.DesignOptions?.ProcessOptions?.IgnoredFiles is HashSet<string> ignoredFiles)
            {
                files = files.Concat(ignoredFiles.ToArray());
            }

            if (fileTypes.TestCases)
            {
                var testCaseFiles = _projectFileInfos?
                    .Where(fic => fic is TestCaseFileInfo)
                    .Select(fic => fic.FileName)
                    .ToArray();

                if (testCaseFiles != null)
                {
                    files = files.Concat(testCaseFiles);
                }
            }

            if (fileTypes.TemplateFiles)
            {
                var templateFiles = _projectFileInfos?
                    .Where(fic => fic is TemplateFileInfo)
                    .Select(fic => fic.FileName)
                    .ToArray();

                if (templateFiles != null)
                {
                    files = files.Concat(templateFiles);
                }
            }

            if (fileTypes.PrivateWorkflows && (_project?.DesignOptions?.LibraryOptions?.PrivateWorkflows) is {} privateWorkflows)
            {
                // Private workflow paths pass through ConvertToWindowsPath before they are
                // compared with the scanned relative paths.
                files = files.Concat(privateWorkflows.Select(pw => pw.ConvertToWindowsPath()));
            }

            // A file listed in several categories, such as a test case that is also in progress,
            // is returned once.
            return files.Distinct();

        }
    }
}
