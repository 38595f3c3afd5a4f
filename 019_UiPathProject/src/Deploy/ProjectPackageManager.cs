using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NuGet.Packaging;
using NuGet.Frameworks;
using UiPath.NuGet;
using UiPath.Shared;

namespace UiPath.Project.Deploy
{
    /// <summary>
    /// This class is responsible for managing project packaging inside a single directory.
    /// The packaging is done in memory, and it does not affect the physical representation
    /// of the project.
    /// </summary>
    public sealed class ProjectPackageManager : IProjectPackageManager
    {
        private const string AllFilesFilter = "**";
        private const string DllFilter = "*.dll";
        private const string XmlFilter = "*.Core.xml";
        private readonly IFileSystemService _fileSystem;

        public ProjectPackageManager(IFileSystemService fileSystem)
        {
            _fileSystem = fileSystem;
        }

        /// <summary>
        /// Returns a list containing all the Resource files that would
        /// be added to the package, using the requested filtering.
        /// </summary>
        /// <param name="project">The project, indicating the directory to search in</param>
        /// <param name="exclude">Globbing pattern to use to filter the path</param>
        public IEnumerable<string> GetResourceFiles(IWorkflowProject project, IEnumerable<string> exclude = null) =>
            CreateBuilder(project, exclude).Files
            .Select(s => s.EffectivePath);

        /// <summary>
        /// Returns a list containing all the Resource files that would
        /// be added to the package, using the requested filtering.
        /// </summary>
        /// <param name="project">The project, indicating the directory to search in</param>
        /// <param name="exclude">Globbing pattern to use to filter the path</param>
        public IEnumerable<string> GetResourceFilesFullPaths(IWorkflowProject project, IEnumerable<string> exclude = null) => 
            CreateBuilder(project, exclude).Files
            .Select(s => s.Path);

        /// <summary>
        /// Returns a list containing all the Source file paths that would
        /// be added to the package, using the requested filtering.
        /// </summary>
        /// <param name="project">The project, indicating the directory to search in</param>
        /// <param name="exclude">Globbing pattern to use to filter the path</param>
        public IEnumerable<string> GetSourceFilePaths(IWorkflowProject project, IEnumerable<string> exclude = null) =>
            CreateBuilder(project, exclude).Files.OfType<PhysicalPackageFile>()
            .Select(s => s.SourcePath)
            .ToList();

        private PackageBuilder CreateBuilder(IWorkflowProject project, IEnumerable<string> exclude = null)
        {
            var builder = new PackageBuilder();
            var excludedFiles = GetExcludedFiles(project, exclude);

            builder.AddFiles(
                project.ProjectDirectory,
                AllFilesFilter,
                "",
                string.Join(";", excludedFiles));

            return builder;
        }

        public IEnumerable<string> GetExcludedFiles(IWorkflowProject project,
            IEnumerable<string> exclude = null, bool excludeAllDotFiles = false, IEnumerable<string> forceInclude = null)
        {
            return Utilities.WorkflowProjectExtensions.GetExcludedFiles(project, _fileSystem, exclude, excludeAllDotFiles, forceInclude);
        }

        /// <summary>
        /// Builds a package and saves it in a given
        /// <see cref="destinationFolder"/> directory.
        /// </summary>
        /// <param name="project">The current <see cref="IWorkflowProject"/></param>
        /// <param name="packageName">The name of the package</param>
        /// <param name="destinationFolder">The destination folder</param>
        /// <param name="releaseNotes">The release notes of this project's version</param>
        /// <param name="author">The author</param>
        public BuildPackageResult BuildPackage(
            IWorkflowProject project,
            string packageName,
            string destinationFolder,
            string releaseNotes = null,
            string author = null)
            => BuildPackage(new PackProjectRequest(project: project, nugetFileGroups: null, tags: null, description: null, destinationFolder: destinationFolder, releaseNotes: releaseNotes, packageName: packageName, author: author));

        public BuildPackageResult BuildPackage(PackProjectRequest request)
        {
            var builder = CreatePackageBuilder(request);

            var fileGroup = new Lazy<NugetFileGroup>(() => GetDefaultFileGroup(request.Project));

            var hasContentFile = false;
            foreach (var nupkgFileGroup in request.NugetFileGroups ?? new [] {fileGroup.Value})
            {
                if (nupkgFileGroup.Destination?.StartsWith(PackagingConstants.Folders.ContentFiles, System.StringComparison.OrdinalIgnoreCase) ?? false)
                {
                    hasContentFile = true;
                }
                builder = builder
                    .WithFiles(nupkgFileGroup.BasePath, nupkgFileGroup.Source, nupkgFileGroup.Destination, nupkgFileGroup.Exclude != null ? string.Join(";", nupkgFileGroup.Exclude) : null);
            }

            if (hasContentFile)
            {
                // required for contentFiles to render any newly compiled file into related .nuspec
                builder.ContentFiles.Add(new ManifestContentFiles()
                {
                    Include = $"**/*.*",
                    BuildAction = "None"
                });
                // required for supporting ContentFiles for worker-scoped installation
                builder.MinClientVersion = new System.Version(3, 3);
            }

            var fileFullPath = GetNupkgFilePath(request.DestinationFolder, builder.Id, request.Project.ProjectVersion.ToString());

            builder.Save(fileFullPath);

            return new BuildPackageResult()
            {
                NuGetPackage = new Package(builder.Id, request.Project.ProjectVersion.ToString()),
                NuGetFilePath = fileFullPath,
                AddedFiles = builder.Files.Select(f => f.EffectivePath),
                Author = builder.Authors?.FirstOrDefault()
            };
        }
        internal static PackageBuilder CreatePackageBuilder(PackProjectRequest request)
        {
            string packageId = request.PackageName ?? request.Project.Name;

            NuGetFramework nugetFramework = request.Project.TargetFramework.GetNuGetFramework();

            return new PackageBuilder()
                .WithId(packageId)
                .WithTitle(request.PackageTitle ?? packageId)
                .WithVersion(request.Project.ProjectVersion.NuGetVersion)
                .WithAuthor(request.Author)
                .WithDescription(string.IsNullOrWhiteSpace(request.Description) ? request.Project.Description : request.Description)
                .WithReleaseNotes(request.ReleaseNotes)
                .WithTags(request.Project.PackageTags.Concat(request.Tags ?? Enumerable.Empty<string>()))
                .WithDependencies(request.PackageDependencies, nugetFramework)
                .WithIconUrl(request.PackageIconUrl)
                .WithTargetFrameworks(new[] { nugetFramework })
                .WithRepositoryType(request.RepositoryType)
                .WithRepositoryUrl(request.RepositoryUrl)
                .WithRepositoryBranch(request.RepositoryBranch)
                .WithRepositoryCommit(request.RepositoryCommit)
                .WithProjectUrl(request.ProjectUrl);
        }

        /// <summary>
        /// Returns a read-only list of one to three file groups
        /// </summary>
        /// <param name="workflowProject">The project settings</param>
        /// <param name="exclude">Additional files to exclude from file groups processing</param>
        /// <param name="excludeNonHidden">Whether to exclude all folders starting with '.'</param>
        /// <param name="forceInclude">Files to include forcefully, even if they would be part of an ignored folder</param>
        public IReadOnlyCollection<NugetFileGroup> GetMandatoryFileGroups(IWorkflowProject workflowProject, IEnumerable<string> exclude = null, bool excludeNonHidden = false, IEnumerable<string> forceInclude = null)
        {
            var fileGroups = new List<NugetFileGroup>()
            {
                GetDefaultFileGroup(workflowProject, exclude, excludeNonHidden, forceInclude),
            };

            if (workflowProject.TargetFramework != TargetFramework.Legacy)
            {
                fileGroups.Add(GetXmlFileGroup(workflowProject, exclude, excludeNonHidden, forceInclude));
                fileGroups.Add(GetContentFileGroup(workflowProject, exclude, excludeNonHidden, forceInclude));
            }

            return fileGroups;
        }

        private NugetFileGroup GetXmlFileGroup(IWorkflowProject workflowProject,
            IEnumerable<string> exclude = null, bool excludeNonHidden = false, IEnumerable<string> forceInclude = null)
        {
            var source = workflowProject.TargetFramework == TargetFramework.Legacy
                ? AllFilesFilter
                : XmlFilter;
            return new NugetFileGroup(
                workflowProject.ProjectDirectory,
                source,
                workflowProject.PackageLibFolder,
                GetExcludedFiles(workflowProject, exclude, excludeNonHidden, forceInclude)
            );
        }

        private NugetFileGroup GetDefaultFileGroup(IWorkflowProject workflowProject,
            IEnumerable<string> exclude = null, bool excludeNonHidden = false, IEnumerable<string> forceInclude = null)
        {
            var source = workflowProject.TargetFramework == TargetFramework.Legacy
                ? AllFilesFilter
                : DllFilter;
            return new NugetFileGroup(
                workflowProject.ProjectDirectory,
                source,
                workflowProject.PackageLibFolder,
                GetExcludedFiles(workflowProject, exclude, excludeNonHidden, forceInclude)
            );
        }

        private NugetFileGroup GetContentFileGroup(IWorkflowProject workflowProject,
            IEnumerable<string> exclude = null, bool excludeNonHidden = false, IEnumerable<string> forceInclude = null)
        {
            IEnumerable<string> extraExclude = new[]
            {
                DllFilter,
                XmlFilter,
            };
            if (exclude != null)
            {
                extraExclude = exclude.Concat(extraExclude);
            }
            return new NugetFileGroup(
                workflowProject.ProjectDirectory,
                AllFilesFilter,
                workflowProject.PackageContentFolder,
                GetExcludedFiles(workflowProject, extraExclude, excludeNonHidden, forceInclude)
            );
        }

        private static string GetNupkgFilePath(string destinationFolderName, string id, string version)
        {
            return Path.Combine(destinationFolderName, $"{id}.{version}.nupkg");
        }
    }
}
