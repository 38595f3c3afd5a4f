/*
 * Prepares a separate copy of a workflow project for packaging and then hands that copy to the
 * packager service. SetupAsync must run before CreatePackage, because it fills the protected
 * fields that CreatePackage and subclasses read: model, settings, cloned project and a fresh temp
 * destination folder. During setup, the clone's excluded files, source and runtime-dependency
 * flags and package folders are adjusted, and the chosen folders are copied back onto the model's
 * own project. Cleanup releases the clone and settings and deletes the temp folder, and subclasses
 * extend the virtual steps.
 */
#pragma warning disable
using System.IO.Abstractions;
using UiPath.Packaging.E2ETracing;
using UiPath.Shared;
using UiPath.Studio.App.FileSystem;
using UiPath.Studio.Shared;
using UiPath.Studio.ProjectPackager.Packager.Models;
using UiPath.Studio.ProjectPackager.Packager.Services;
using UiPath.Project;
using UiPath.Project.ProjectData;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.Contracts.Publish;
using UiPath.Studio.ProjectPackager.Publish.Models;
using UiPath.Studio.App.Project;
using UiPath.WorkflowCompiler.Core.Services;
using UiPath.Studio.ProjectPackager.Publish.Services.Interfaces.Filters;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    public partial class PackProcessor : IPackProcessor
    {
        protected readonly IStudioProjectPackagerService _projectPackagerService;
        protected readonly IPerformanceLog _performanceLog;
        protected readonly IWorkflowProjectRepository _workflowProjectRepository;
        protected readonly IFileSystem _fileSystem;
        protected IWorkflowProject _project;
        protected IWorkflowProjectModel _projectModel;
        protected ProjectPublishSettings _settings;
        protected string _tempDestinationFolder;

        public PackProcessor(PackProcessorServices services)
        {
            _projectPackagerService = services.ProjectPackagerService;
            _workflowProjectRepository = services.WorkflowProjectRepository;
            _fileSystem = services.FileSystem;
            _performanceLog = services.PerformanceLog;
        }

        public void SetProjectModel(IWorkflowProjectModel projectModel)
        {
            _projectModel = projectModel;
        }

        public virtual Task<IWorkflowProject> SetupAsync(IWorkflowProjectModel projectModel, ProjectPublishSettings settings)
        {
            using (_performanceLog.TrackInterval(null, nameof(PackProcessor) + ".SetupAsync"))
            {
                _projectModel = projectModel;
                // Settings are stored before cloning because an overriding CloneWorkflowProject
                // reads _settings to choose how to clone.
                _settings = settings;
                _project = CloneWorkflowProject(_projectModel);
                _tempDestinationFolder = _fileSystem.CreateRandomTempFolder();
                CleanupGeneratedContent();

                // After setup NugetFileGroups is never null; an unset value becomes an empty
                // collection.
                _settings.NugetFileGroups ??= [];

                _project.ExcludedFiles = GetFilteredSources(_settings.IncludeSources, _project.ExcludedFiles, _settings.IsCompilationRequired);
                _project.DesignData.IncludeSources = _settings.IncludeSources;
                _project.DesignData.SeparateRuntimeDependencies = _settings.SeparateRuntimeDependencies;
                EnsurePackageFolders(_project);

                // The original project receives the folder values chosen on the clone, so both
                // agree on where package content and libraries go.
                CopyFromClonedWorkflowProject(projectModel.InternalProject, _project);
                return Task.FromResult(_project);
            }
        }

        public virtual async Task<PackResult> CreatePackage(IProgress<PackingProgress> progress, CancellationToken cancellationToken)
        {
            using(_performanceLog.TrackInterval(null, nameof(CreatePackage))) {
                // A test-case publish of a library or process raises the minor version; every
                // other publish raises the patch version.
                var updateVersion = IsTestCasesPublish() ? UpdateProjectVersionEnum.ToNextMinor : UpdateProjectVersionEnum.ToNextPatch;
                return await _projectPackagerService.PackProject(_project, updateVersion, _settings, progress, _tempDestinationFolder, cancellationToken);
            }
        }

        protected virtual IWorkflowProject CloneWorkflowProject(IWorkflowProjectModel projectModel)
        {
            // The clone is produced by serializing the internal project to JSON and reopening it
            // under the same file path, so setup edits land on a separate object.
            return _workflowProjectRepository.OpenProjectFromText(projectModel.InternalProject.ToJson(),
                projectModel.InternalProject.FilePath, ignoreOutputType: false);
        }

        protected virtual void CopyFromClonedWorkflowProject(IWorkflowProject originalWorkflowProject, IWorkflowProject clonedWorkflowProject)
        {
            // Either project being null makes this a no-op.
            if (originalWorkflowProject == null || clonedWorkflowProject == null)
                return;
            
            originalWorkflowProject.PackageContentFolder = clonedWorkflowProject.PackageContentFolder;
            originalWorkflowProject.PackageLibFolder = clonedWorkflowProject.PackageLibFolder;
        }

        public virtual void Cleanup()
        {
            _project = null;
            // Null-conditional calls and the existence check let Cleanup run before setup or more
            // than once without throwing.
            _settings?.Dispose();
            _settings = null;
            if (!string.IsNullOrEmpty(_tempDestinationFolder) && _fileSystem.Directory.Exists(_tempDestinationFolder))
            {
                _fileSystem.Directory.Delete(_tempDestinationFolder, true);
            }

            _tempDestinationFolder = null;
        }

        public static void EnsurePackageFolders(IWorkflowProject workflowProject)
        {
            // An existing content folder is kept, but the lib folder below is always recomputed
            // from the target framework.
            if (workflowProject.PackageContentFolder.IsNullOrEmpty())
                workflowProject.PackageContentFolder = workflowProject.TargetFramework == TargetFramework.Legacy ? "lib/net45" : "content";
            // Legacy projects use "lib/net45" for both folders; other projects use "content" and
            // "lib" joined with the framework's full moniker.
            workflowProject.PackageLibFolder = workflowProject.TargetFramework == TargetFramework.Legacy ? "lib/net45" : Path.Combine("lib", workflowProject.TargetFramework.FullMoniker());
        }

        /// <summary>
        /// Empty hook for subclasses to react to a failed or cancelled pack.
        /// </summary>
        public virtual void HandleErrorOrCancel()
        {
        }

        public virtual IEnumerable<string> ExcludeFromCompilation => Enumerable.Empty<string>();

        /// <summary>
        /// Keeps "**.xaml" in the exclusion list only when compilation is required and sources are
        /// not included, adding or removing it as needed. Example: ["*.txt"] with sources off and
        /// compilation on gives ["*.txt", "**.xaml"]; ["*.txt", "**.xaml"] with sources on gives
        /// ["*.txt"]. Each branch returns a new array.
        /// </summary>
        protected static string[] GetFilteredSources(bool shouldIncludeSources, IEnumerable<string> excludedExtensions, bool isCompilationRequired)
        {
            if (excludedExtensions.Contains("**.xaml"))
            {
                if (isCompilationRequired && !shouldIncludeSources)
                    return excludedExtensions.ToArray();
                return excludedExtensions.Where(e => e != "**.xaml").ToArray();
            }
            
            return !shouldIncludeSources && isCompilationRequired ? excludedExtensions.Concat(["**.xaml"]).ToArray() : excludedExtensions.ToArray();
        }
        
        /// <summary>
        /// A null settings or model yields false.
        /// </summary>
        private bool IsTestCasesPublish() =>
            _settings?.PublishOutputType == PublishOutputType.TestCaseProject && (_projectModel?.OutputType == OutputType.Library || _projectModel?.OutputType == OutputType.Process);
    }  
}
