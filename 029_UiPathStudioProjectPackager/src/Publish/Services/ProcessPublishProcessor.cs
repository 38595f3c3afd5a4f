/*
 * Prepares a process package for publishing, on top of the project publish setup. After the base
 * setup has cloned the project and added the mandatory file groups, it adds the project's .objects
 * folder, .settings folder and .storage/.runtime folder as extra package file groups under the
 * package content folder. It then updates the entry point arguments, runs the optional local
 * triggers configurator and saves the clone again. Test-related files from the excluded-files
 * filter service are left out of both the mandatory file groups and compilation. When runtime
 * dependencies are separated and the profile flag is on, the clone is opened with the dependencies
 * from the runtime dependency service.
 */
using System.Threading.Tasks;
using System.IO.Abstractions;
using System.Collections.Generic;
using UiPath.Project;
using UiPath.Shared;
using UiPath.Studio.Analytics;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Profile;
using UiPath.Studio.Contracts.Publish;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.ProjectPackager.Publish.Models;
using UiPath.Studio.ProjectPackager.Publish.Services.Interfaces;
using UiPath.Studio.ProjectPackager.Publish.Services.Interfaces.Filters;
using UiPath.Studio.ProjectPackager.Publish.Services.Processors;
using UiPath.Studio.Workflow.Shared.Utilities;
using UiPath.Studio.ProjectPackager.Packager.Services;


namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    public class ProcessPublishProcessor: ProjectPublishProcessor
    {
        protected readonly UpdateArgumentsOnPublishBehavior _argumentsUpdater;
        private readonly IExcludedFilesFilterService _excludedFilesFilterService;
        private readonly IRuntimeDependencyService _runtimeDependencyService;
        private readonly ILocalTriggersPublishConfigurator _localTriggersPublishConfigurator;
        private readonly IProfile _profile;


        /// <summary>
        /// The profile is kept only for the feature flag read in CloneWorkflowProject; every other
        /// collaborator comes from the services bundle.
        /// </summary>
        public ProcessPublishProcessor(ProcessPublishProcessorServices services, IProfile profile) : base(services.BaseServices)
        {
            _argumentsUpdater = services.ArgumentsUpdater;
            _excludedFilesFilterService = services.ExcludedFilesFilterService;
            _runtimeDependencyService = services.RuntimeDependencyService;
            _localTriggersPublishConfigurator = services.LocalTriggersPublishConfigurator;
            _profile = profile;
        }

        public override async Task<IWorkflowProject> SetupAsync(IWorkflowProjectModel projectModel, ProjectPublishSettings settings)
        {
            // The base setup must run first because it sets _projectModel, _settings and _project,
            // and the steps below read _projectModel.Directory and _project.PackageContentFolder.
            await base.SetupAsync(projectModel, settings);

            await AddObjectsToSettings(projectModel, _fileSystem.Path.Combine(_project.PackageContentFolder, ".objects"));
            await AddSettingsToSettings(_fileSystem.Path.Combine(_project.PackageContentFolder, ".settings"));
            AddActivityStorageToSettings();
            await UpdateEntryPoints();
            // The local triggers configurator may be null, in which case trigger setup is skipped.
            if (_localTriggersPublishConfigurator != null)
            {
                await _localTriggersPublishConfigurator.SetupAsync(projectModel, _project);
            }

            // The base setup already saved the clone once, so this second save persists the
            // argument and trigger changes made after it.
            SaveProject();

            return _project;
        }

        protected virtual async Task UpdateEntryPoints() => await _argumentsUpdater.Update(_project);


        protected override IEnumerable<string> ExcludeInternal()
        {
            return _excludedFilesFilterService.GetExcludedTestRelatedFiles(_projectModel);
        }

        protected override IWorkflowProject CloneWorkflowProject(IWorkflowProjectModel projectModel)
        {
            // Both the SeparateRuntimeDependencies setting and the profile flag must be on,
            // otherwise the plain JSON clone is used. _settings is already set here because the
            // base SetupAsync assigns it before calling this method.
            if (!_settings.SeparateRuntimeDependencies || !_profile.GetFlag("EnableProcessSplitToDesignAndRuntime"))
            {
                return base.CloneWorkflowProject(projectModel);
            }

            // Passes the internal project object itself together with its runtime dependencies,
            // rather than its JSON text and file path.
            return _workflowProjectRepository.OpenProjectFromText(projectModel.InternalProject, _runtimeDependencyService.GetRuntimeDependencies(projectModel));
        }

        /// <summary>
        /// Returns the same test-related files as ExcludeInternal, so they are excluded both from
        /// the mandatory file groups and from compilation.
        /// </summary>
        public override IEnumerable<string> ExcludeFromCompilation => ExcludeInternal();
    }
}
