/*
 * Extends project setup for process packages. After the base setup has built the clone, it adds
 * the ".objects" and ".settings" paths under the package content folder, adds generated content
 * and activity storage, updates entry-point arguments, and optionally configures local triggers
 * before saving the project. When runtime dependencies are separated and the profile flag is on,
 * cloning instead opens the project with its runtime dependency list. Test-related files from the
 * filter service are excluded from compilation.
 */
using UiPath.Studio.ProjectPackager.Packager.Services;
using UiPath.WorkflowCompiler.Core.Services;
using UiPath.Project;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.ProjectPackager.Publish.Models;
using UiPath.Studio.ProjectPackager.Publish.Services.Interfaces.Filters;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    public class ProcessPackProcessor(ProcessPackProcessorServices services, Contracts.Profile.IProfile profile)
        : ProjectPackProcessor(services.BaseServices)
    {
        protected readonly UpdateArgumentsOnPackBehavior _argumentsUpdater = services.ArgumentsUpdater;
        private readonly IExcludedFilesFilterService _excludedFilesFilterService = services.ExcludedFilesFilterService;
        private readonly IRuntimeDependencyService _runtimeDependencyService = services.RuntimeDependencyService;
        private readonly ILocalTriggersPublishConfigurator _localTriggersPublishConfigurator = services.LocalTriggersPublishConfigurator;

        public override async Task<IWorkflowProject> SetupAsync(IWorkflowProjectModel projectModel, ProjectPublishSettings settings)
        {
            // The base call assigns _project, which every following step reads.
            await base.SetupAsync(projectModel, settings);

            await AddObjectsToSettings(projectModel, _fileSystem.Path.Combine(_project.PackageContentFolder, ".objects"));
            await AddSettingsToSettings(_fileSystem.Path.Combine(_project.PackageContentFolder, ".settings"));
            AddGeneratedContentToPackage();
            AddActivityStorageToSettings();
            await UpdateEntryPoints();

            // The local triggers configurator is optional; without one, the step is skipped.
            if (_localTriggersPublishConfigurator != null)
            {
                await _localTriggersPublishConfigurator.SetupAsync(projectModel, _project, default);
            }

            // Saving comes last so that every change made during setup is persisted.
            SaveProject();
            return _project;
        }

        protected virtual async Task UpdateEntryPoints()
        {
            await _argumentsUpdater.Update(_project);
        }

        protected override IEnumerable<string> ExcludeInternal()
        {
            return _excludedFilesFilterService.GetExcludedTestRelatedFiles(_projectModel);
        }

        protected override IWorkflowProject CloneWorkflowProject(IWorkflowProjectModel projectModel)
        {
            // The runtime-only clone needs both the SeparateRuntimeDependencies setting and the
            // profile flag; otherwise the base JSON clone is used.
            if (!_settings.SeparateRuntimeDependencies || !profile.GetFlag("EnableProcessSplitToDesignAndRuntime"))
                return base.CloneWorkflowProject(projectModel);

            // The project is reopened together with the runtime dependencies reported for this
            // model.
            var runtimeProject = _workflowProjectRepository.OpenProjectFromText(
                projectModel.InternalProject,
                _runtimeDependencyService.GetRuntimeDependencies(projectModel),
                ignoreOutputType: false);
            
            return runtimeProject;
        }

        /// <summary>
        /// Returns the test-related files that the filter service reports for the current model.
        /// </summary>
        public override IEnumerable<string> ExcludeFromCompilation => ExcludeInternal();
    }
}
