using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NuGet.Common;
using UiPath.Project.ProjectData.Metadata;
using UiPath.Shared;

namespace UiPath.Project.Utilities
{
    public static class WorkflowProjectExtensions
    {
        /// <summary>
        ///     Gets a list of files corresponding to the project, optionally excluding specific files
        ///     Also excludes ~*.* files (Excel temp files) and .local
        /// </summary>
        /// <param name="project">The project for which to get the files</param>
        /// <param name="exclude">Any files to be excluded from the result</param>
        /// <param name="forceInclude">Files that should be included even if it's specified the folder should be excluded</param>
        /// <returns>The list of files related to the project</returns>
        public static IEnumerable<string> GetProjectFiles(
            this IWorkflowProject project,
            IFileSystemService fileSystem,
            IEnumerable<string> exclude = null,
            bool excludeAllDotFiles = false,
            IEnumerable<string> forceInclude = null)
        {
            var excludedWildcards = GetExcludedFiles(project, fileSystem, exclude, excludeAllDotFiles, forceInclude, new[] { "**.xaml" });
            var projectFiles = fileSystem.GetDirectoryFiles(project.ProjectDirectory, "*.*", SearchOption.AllDirectories).ToList();

            foreach (var wildcard in excludedWildcards)
            {
                var pattern = NormalizeWildcardForExcludedFiles(project.ProjectDirectory, wildcard);
                PathResolver.FilterPackageFiles(projectFiles, f => f, new[] { pattern });
            }

            return projectFiles;
        }

        /// <summary>
        /// Generates a list which contains all the files that should be excluded from the project
        /// Includes <see cref="exclude"/> files, ~* and .local files, WIP files,
        /// <see cref="IWorkflowProject.ExcludedFiles"/> and the ignored files
        /// </summary>
        /// <param name="excludeAllDotFiles">Whether to exclude all folders starting with '.'</param>
        public static IEnumerable<string> GetExcludedFiles(
            this IWorkflowProject project,
            IFileSystemService fileSystem,
            IEnumerable<string> exclude = null,
            bool excludeAllDotFiles = false,
            IEnumerable<string> forceInclude = null,
            IEnumerable<string> excludedFromExcludeFilters = null)
        {
            var temporaryFiles = FindTemporaryFiles(fileSystem, project.ProjectDirectory);
            var ignoreDotFiles = excludeAllDotFiles
                ? ExcludeAllDotFiles(fileSystem, project.ProjectDirectory)
                : Array.Empty<string>();
            var excludedFiles = new List<string>{ ".local" }
                                .Concat(ignoreDotFiles)
                                .Concat(temporaryFiles)
                                .Concat(project.ExcludedFiles);

            if (project.DesignOptions.ProcessOptions.IgnoredFiles.Count > 0)
            {
                excludedFiles = excludedFiles.Concat(project.DesignOptions.ProcessOptions.IgnoredFiles);
            }
            if (!project.IsTemplate)
            {
                var editedFilesInProject = GetWorkInProgressItems(project);
                excludedFiles = excludedFiles.Concat(editedFilesInProject);
            }

            if ((excludedFromExcludeFilters?.Any()).GetValueOrDefault())
            {
                excludedFiles = excludedFiles.Except(excludedFromExcludeFilters);
            }

            // Excluding duplicates
            excludedFiles = excludedFiles.Distinct();

            if (forceInclude != null)
            {
                excludedFiles = excludedFiles.Where(e => forceInclude.All(i => !i.Equals(e, StringComparison.OrdinalIgnoreCase)));
            }

            return (exclude ?? Array.Empty<string>()).Concat(excludedFiles);
        }

        private static IReadOnlyCollection<string> FindTemporaryFiles(IFileSystemService fileSystem, string projectDirectory)
        {
            return fileSystem.GetDirectoryFiles(projectDirectory, "~*.*", SearchOption.AllDirectories).ToList();
        }

        private static IEnumerable<string> ExcludeAllDotFiles(IFileSystemService fileSystem, string projectDirectory)
        {
            var folders = fileSystem
                .EnumerateDirectories(projectDirectory, ".*", SearchOption.TopDirectoryOnly);
            foreach (var folder in folders)
            {
                var folderName = Path.GetFileName(folder);
                if (string.IsNullOrEmpty(folderName))
                {
                    continue;
                }

                yield return Path.Combine(folderName, "**");
            }
        }

        /// <summary>
        /// Get "work in progress" items from the file info collection - they have to be excluded from the packaging
        /// </summary>
        private static IEnumerable<string> GetWorkInProgressItems(IWorkflowProject project)
        {
            return project.DesignOptions.FileInfoCollection?.Where(s => s is IHasEditingStatus{EditingStatus: EditingStatus.InProgress})
                .Select(s => s.FileName) ?? Enumerable.Empty<string>();
        }

        private static string NormalizeWildcardForExcludedFiles(string basePath, string wildcard)
        {
            if (wildcard.StartsWith("**", StringComparison.OrdinalIgnoreCase))
            {
                return wildcard;
            }

            basePath = NormalizeBasePath(basePath, ref wildcard);
            return Path.Combine(basePath, wildcard);
        }

        private static string NormalizeBasePath(string basePath, ref string searchPath)
        {
            var previousDirectory = $"..{Path.DirectorySeparatorChar}";
            var currentDirectory = $".{Path.DirectorySeparatorChar}";

            // If basePath is empty, then the default basePath is the current directory
            basePath = string.IsNullOrEmpty(basePath) ? currentDirectory : basePath;

            // We cannot have a searchPath that contains '..' in any of its segments because NuGet will fail to match the correct path.
            // For example, this will fail "..\..\*.txt" because the internal Path.Combine will not be able to handle it.
            // The solution is to manually navigate to the desired location from the searchPath
            while (searchPath.StartsWith(previousDirectory, StringComparison.OrdinalIgnoreCase))
            {
                basePath = Path.Combine(basePath, previousDirectory);
                searchPath = searchPath.Substring(previousDirectory.Length);
            }

            // We also need to normalize the basePath if it contains segemnts such as '..'
            // This can happen if we navigate to the parent of the project
            return Path.GetFullPath(basePath);
        }
    }
}
