/*
 * Holds the state of one pack: SetupAsync records the model and settings, opens a clone of the
 * project, creates a random temp folder, and adjusts which sources are excluded. It also sets the
 * package folders and copies them back onto the source project. CreatePackage passes the clone,
 * settings and temp folder to the packager service, and Cleanup disposes the settings and deletes
 * the temp folder. The fields are protected and shared with subclasses, so SetupAsync must run
 * before CreatePackage.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Project;
using UiPath.Project.ProjectData;
using UiPath.Shared;
using UiPath.Studio.Contracts.Publish;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.ProjectPackager.Publish.Models;
using UiPath.Studio.ProjectPackager.Packager.Models;
using UiPath.Studio.App.FileSystem;
using UiPath.Studio.App.Project;
using UiPath.Studio.ProjectPackager.Packager.Services;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    public class PublishProcessor : IPackProcessor
    {
        protected readonly IStudioProjectPackagerService _projectPackagerService;
        protected readonly IWorkflowProjectRepository _workflowProjectRepository;
        protected readonly IFileSystem _fileSystem;

        protected IWorkflowProject _project;
        protected IWorkflowProjectModel _projectModel;
        protected ProjectPublishSettings _settings;
        protected string _tempDestinationFolder;

        public PublishProcessor(PublishProcessorServices services)
        {
            _projectPackagerService = services.ProjectPackagerService;
            _workflowProjectRepository = services.WorkflowProjectRepository;
            _fileSystem = services.FileSystem;
        }

        public void SetProjectModel(IWorkflowProjectModel projectModel)
        {
            _projectModel = projectModel;
        }

        /// <summary>
        /// Setup the current task. This should only work with the project source files
        /// </summary>
        public virtual Task<IWorkflowProject> SetupAsync(IWorkflowProjectModel projectModel, ProjectPublishSettings settings)
        {
            _projectModel = projectModel;

            // _settings is assigned before the clone is made so that CloneWorkflowProject
            // overrides can read it.
            _settings = settings;
            _project = CloneWorkflowProject(_projectModel);
            // The temp folder receives the package output in CreatePackage and is deleted in
            // Cleanup.
            _tempDestinationFolder = _fileSystem.CreateRandomTempFolder();

            _settings.NugetFileGroups ??= new List<NugetFileGroup>();

            // Adds or removes the "**.xaml" pattern on the clone's exclusions according to the
            // source and compilation settings.
            _project.ExcludedFiles = GetFilteredSources(settings.IncludeOriginalXaml, _project.ExcludedFiles, settings.IsCompilationRequired);

            _project.DesignData.IncludeSources = settings.IncludeOriginalXaml;
            _project.DesignData.SeparateRuntimeDependencies = settings.SeparateRuntimeDependencies;

            EnsurePackageFolders(_project);

            // Runs after EnsurePackageFolders so that the source project receives the resolved
            // folder values.
            CopyFromClonedWorkflowProject(projectModel.InternalProject, _project);

            return Task.FromResult(_project);
        }

        public virtual async Task<PackResult> CreatePackage(IProgress<PackingProgress> progress, CancellationToken cancellationToken)
        {
            // A TestCases publish of a library or workflow updates the version only for an
            // approved test case; every other publish always updates it.
            var updateProgress = IsTestCasesPublish() ? UpdateProjectVersionEnum.IfApprovedTestCase : UpdateProjectVersionEnum.Always;

            return await _projectPackagerService.PackProject(_project, updateProgress, _settings, progress, _tempDestinationFolder, cancellationToken);
        }

        /// <summary>
        /// The clone is a separate project object reopened from the source's JSON and file path, so
        /// setup changes are made on the copy.
        /// </summary>
        protected virtual IWorkflowProject CloneWorkflowProject(IWorkflowProjectModel projectModel)
            =>  _workflowProjectRepository.OpenProjectFromText(projectModel.InternalProject.ToJson(), projectModel.InternalProject.FilePath);

        /// <summary>
        /// Only the two package folder paths are copied back; a null project on either side skips
        /// the copy.
        /// </summary>
        protected virtual void CopyFromClonedWorkflowProject(IWorkflowProject originalWorkflowProject, IWorkflowProject clonedWorkflowProject)
        {
            if(originalWorkflowProject == null || clonedWorkflowProject == null)
            {
                return;
            }

            originalWorkflowProject.PackageContentFolder = clonedWorkflowProject.PackageContentFolder;
            originalWorkflowProject.PackageLibFolder = clonedWorkflowProject.PackageLibFolder;
        }

        public virtual void Cleanup()
        {
            _project = null;
            _settings?.Dispose();
            _settings = null;

            // The temp folder is deleted recursively, and only if it was created and still exists.
            if (!string.IsNullOrEmpty(_tempDestinationFolder) && _fileSystem.Directory.Exists(_tempDestinationFolder))
                _fileSystem.Directory.Delete(_tempDestinationFolder, true);

            _tempDestinationFolder = null;
        }

        /// <summary>
        /// Ensure that the package folders are set. This depends on the target framework of the project
        /// </summary>
        public static void EnsurePackageFolders(IWorkflowProject workflowProject)
        {
            // An existing content folder is kept. Otherwise Legacy projects use "lib/net45" and
            // all others use "content".
            if (workflowProject.PackageContentFolder.IsNullOrEmpty())
                workflowProject.PackageContentFolder = workflowProject.TargetFramework == TargetFramework.Legacy ? "lib/net45" : "content";

            // The lib folder is always recomputed: "lib/net45" for Legacy projects, otherwise
            // "lib" joined with the framework's full moniker.
            workflowProject.PackageLibFolder = workflowProject.TargetFramework == TargetFramework.Legacy ? "lib/net45" : Path.Combine("lib", workflowProject.TargetFramework.FullMoniker());
        }

        /// <summary>
        /// Does nothing here; subclasses override it to undo their changes.
        /// </summary>
        public virtual void HandleErrorOrCancel()
        {
        }

        public virtual IEnumerable<string> ExcludeFromCompilation => Enumerable.Empty<string>();

        /// <summary>
        /// "**.xaml" ends up excluded exactly when compilation is required and sources are not
        /// included. For example, ["**.json"] with no sources and compilation becomes ["**.json",
        /// "**.xaml"], while an existing "**.xaml" is removed, along with any duplicates, when
        /// sources are included or no compilation is needed.
        /// </summary>
        protected static string[] GetFilteredSources(bool shouldIncludeSources, IEnumerable<string> excludedExtensions, bool isCompilationRequired)
        {
            if (excludedExtensions.Contains("**.xaml"))
            {
                if (isCompilationRequired && !shouldIncludeSources)
                    return excludedExtensions.ToArray();

                return excludedExtensions.Where(e => e != "**.xaml").ToArray();
            }

            if (!shouldIncludeSources && isCompilationRequired)
                return excludedExtensions.Concat(new[] { "**.xaml" }).ToArray();

            return excludedExtensions.ToArray();
        }

        private bool IsTestCasesPublish()
        {
            var isTestCasePublish = _settings.PublishOutputType == PublishOutputType.TestCases;
            // Only library and workflow outputs count; a TestCases publish of any other output
            // type returns false.
            var isLibraryOrWorkflow = _projectModel.OutputType is OutputType.Library or OutputType.Workflow;

            return isTestCasePublish && isLibraryOrWorkflow;
        }
    }
}
