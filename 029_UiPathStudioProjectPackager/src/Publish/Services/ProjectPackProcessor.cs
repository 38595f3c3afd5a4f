/*
 * Prepares a workflow project for packaging. Setup exports analyzer results, collects package tags
 * and prunes test-case and template entries from the project's file collection. It then runs the
 * forms processor, resolves the package icon, adjusts runtime options, writes and saves the new
 * version, and appends the mandatory file groups. The protected helpers add .objects, .settings,
 * .storage and generated-content file groups, mostly into the runtime group list when it has
 * entries. Cleanup copies the packed version onto the model's internal project, while
 * HandleErrorOrCancel restores the settings' current version.
 */
using System.IO.Abstractions;
using UiPath.Project;
using UiPath.Project.ProjectData;
using UiPath.Project.ProjectData.Metadata;
using UiPath.Shared;
using UiPath.Shared.EnumerableExtensions;
using UiPath.Studio.App.Utils;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Packaging;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.Contracts.Publish;
using UiPath.Studio.ProjectPackager.Publish.Models;
using UiPath.Studio.Workflow.Shared.Utilities;
using UiPath.Studio.Workflow.Shared.WorkflowAnalyzer;
using UiPath.WorkflowCompiler.Bindings.Common;
using UiPath.WorkflowCompiler.Core.Services;
using UiPath.WorkflowProcessor.Common;


namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    /// ProjectPackProcessor package the project
    public class ProjectPackProcessor : PackProcessor
    {
        private const string TagSpaceEncode = "%20"; //if we use a tag with space at creation it is getting encoded at the catalog level, but not at assets level, in this case we will use the encoded strings
        /// <summary>
        /// Glob that AddObjectsToSettings passes as the exclude list when sources are not included,
        /// so design images under .objects stay out of the package.
        /// </summary>
        private static readonly string[] ObjectsDesignImageExclude = ["**\\.images\\.design\\**"];
        protected readonly ILoadingFormService _loadingFormService;
        protected readonly IWorkflowProjectRepository _projectRepository;
        private readonly IAnalyzerResultsPackerOperations _analyzerResultsPacker;
        protected readonly IFormsPackProcessor _formsProcessor;
        protected readonly IProjectPackageManager _projectPackageManager;
        protected readonly IProjectFilesProvider _publishCompilationWorkflowProvider;
        /// <summary>
        /// Kept whole because SetupAsync still needs its RobotRuntimeService, which has no field of
        /// its own.
        /// </summary>
        private readonly ProjectPackProcessorServices _services;

        public ProjectPackProcessor(ProjectPackProcessorServices services)
            : base(services.BaseServices)
        {
            _projectRepository = services.ProjectRepository;
            _loadingFormService = services.LoadingFormService;
            _analyzerResultsPacker = services.AnalyzerResultsPacker;
            _formsProcessor = services.FormsProcessor;
            _projectPackageManager = services.ProjectPackageManager;
            _publishCompilationWorkflowProvider = services.PublishCompilationWorkflowProvider;
            _services = services;
        }

        #region IPackProcessor Members

        public override async Task<IWorkflowProject> SetupAsync(IWorkflowProjectModel projectModel,
            ProjectPublishSettings settings)
        {
            // Base setup runs first; every later step reads _project, _settings or _fileSystem.
            await base.SetupAsync(projectModel, settings);
            _analyzerResultsPacker?.ExportRuleResults();

            // Metadata is exported only for the two output types listed in ShouldExportMetadata.
            if (ShouldExportMetadata(settings))
            {
                _analyzerResultsPacker?.ExportMetadata();
            }

            AddTags(projectModel);
            TryAddUiPathTestCasesTag(settings);
            RemoveTestCasesEntriesFromFileCollection(settings);
            RemoveFileTemplateEntriesFromFileCollection();

            // The forms processor gets every package of the model as an (id, full path) pair.
            await _formsProcessor.ExecuteAsync(
                _project,
                projectModel.AllPackages.Select<ProjectPackage, (string id, string path)>(
                    x => new(x.Id, x.FullPath)),
                settings);

            if (settings.PackageIconUrl != null)
            {
                // The icon is saved into the project model, and the model's resulting IconUrl is
                // then copied onto the project being packed.
                PackageIconUtils.TrySaveIcon(settings.PackageIconUrl?.OriginalString, projectModel, _fileSystem);
                _project.PublishData.IconUrl = projectModel.PublishData.IconUrl;
            }

            // A supplied URL wins only when its original string is non-empty. With a null
            // PackageIconUrl, the chain yields null, null == false is false, and the URL is
            // derived from the model instead.
            _settings.PackageIconUrl = settings.PackageIconUrl?.OriginalString?.IsNullOrEmpty() == false
                ? settings.PackageIconUrl
                : PackageIconUtils.GetAbsoluteIconUrl(projectModel);

            UpdateRuntimeSettings(_settings, _project, _services.RobotRuntimeService);

            // The version is written and saved before the file groups are built;
            // HandleErrorOrCancel rolls it back to CurrentVersion if publishing fails.
            _project.UpdateProjectVersion(_settings.NewVersion);
            SaveProject();

            CreateMandatoryFileGroups(_projectPackageManager);

            _publishCompilationWorkflowProvider.ResetInjectedWorkflows();
            return _project;
        }

        /// <summary>
        /// Only the three runtime output types change anything. Each gets a compatible robot
        /// runtime version and a copy of IsNonProd (null when design data is missing), and the
        /// profile is forced to Rpa when IsNonDev is true. Other output types leave the project
        /// untouched.
        /// </summary>
        internal static void UpdateRuntimeSettings(PublishSettings publishSettings,
            IWorkflowProject project,
            IRobotRuntimeService robotRuntimeService)
        {
            switch (publishSettings.PublishOutputType)
            {
                case PublishOutputType.ProcessWithRuntimePackageOnly:
                case PublishOutputType.RuntimeWithoutProcessPackageOnly:
                case PublishOutputType.RuntimeWithProcessPackageSeparateOutput:
                    var runtimeOptions = project.RuntimeOptions;
                    var wokflowProjectDesignData = project.DesignData;
                    var designOptions = project.DesignOptions;

                    runtimeOptions.RobotVersion = robotRuntimeService.GetCompatibleRobotRuntime();
                    runtimeOptions.IsNonProd = wokflowProjectDesignData?.IsNonProd;

                    if (wokflowProjectDesignData?.IsNonDev == true)
                    {
                        designOptions.ProjectProfile = ProjectProfile.Rpa;
                    }

                    break;
            }
        }

        /// <summary>
        /// Relative globs built with the platform separator, e.g. ".objects\**" on Windows, so
        /// these folders are not picked up by the mandatory file groups.
        /// </summary>
        protected static IEnumerable<string> GetDefaultExclude()
        {
            yield return Path.Combine(".objects", "**");
            yield return Path.Combine(".settings", "**");
            yield return Path.Combine(".storage", "**");
            yield return Path.Combine(".app", "**");
        }

        /// <summary>
        /// The defaults are always kept; subclasses can only append through ExcludeInternal.
        /// </summary>
        protected IEnumerable<string> Exclude()
        {
            return GetDefaultExclude().Concat(ExcludeInternal());
        }

        protected virtual IEnumerable<string> ExcludeInternal()
        {
            return Enumerable.Empty<string>();
        }

        /// <summary>
        /// Extension point handed to GetMandatoryFileGroups; empty unless a subclass overrides it.
        /// </summary>
        protected virtual IEnumerable<string> ForceInclude()
        {
            return Enumerable.Empty<string>();
        }

        /// <summary>
        /// Returns early when the project has no .objects folder. Otherwise it tags the package
        /// when the project reports objects and adds the whole folder as a file group. A failure
        /// while checking for objects is traced and swallowed, so the file group is still added.
        /// </summary>
        protected async Task AddObjectsToSettings(IWorkflowProjectModel workflowProject, string destinationFolder)
        {
            string objectsPath = _fileSystem.Path.Combine(_projectModel.Directory, ".objects");
            if (!_fileSystem.Directory.Exists(objectsPath))
            {
                return;
            }

            try
            {
                if (await workflowProject.HasObjects())
                {
                    _settings.AddTag("UiPathObjects");
                }
            }
            catch (Exception e)
            {
                e.Trace();
            }

            // The runtime group list is used when it has entries; otherwise the main list receives
            // the group.
            var groups = _settings.NugetFileGroupsRuntime.IsNullOrEmpty() ? _settings.NugetFileGroups : _settings.NugetFileGroupsRuntime;

            // With IncludeSources set, no exclude is passed, so design images are packed too.
            var exclude = _settings.IncludeSources ? null : ObjectsDesignImageExclude;
            groups.Add(new NugetFileGroup(objectsPath, "**", destinationFolder, exclude));
        }

        protected void AddGeneratedContentToPackage()
        {
            // A no-op until setup has provided both the project and the settings.
            if (_project == null || _settings == null)
            {
                return;
            }

            var groups = _settings.NugetFileGroupsRuntime.IsNullOrEmpty() ? _settings.NugetFileGroups : _settings.NugetFileGroupsRuntime;
            groups.Add(new NugetFileGroup(
                           _project.GeneratedContentDirectory,
                           "**",
                           _project.PackageContentFolder));
        }

        /// <summary>
        /// The main groups skip the local configuration folder. The runtime groups skip it and the
        /// caching folder as well, and are left alone when that list is null.
        /// </summary>
        protected async Task AddSettingsToSettings(string destinationFolder)
        {
            string settingsPath = _fileSystem.Path.Combine(_projectModel.Directory, ".settings");
            if (!_fileSystem.Directory.Exists(settingsPath))
            {
                return;
            }

            _settings.NugetFileGroups.Add(new NugetFileGroup(settingsPath,
                                                             "**",
                                                             destinationFolder,
                                                             [$"{ProjectConfiguration.Local}\\**"]));
            _settings.NugetFileGroupsRuntime?.Add(new NugetFileGroup(settingsPath,
                                                                     "**",
                                                                     destinationFolder,
                                                                     [$"{ProjectConfiguration.Local}\\**", $"{ProjectConfiguration.Caching}\\**"]));
        }

        protected void AddActivityStorageToSettings()
        {
            // Source and destination both end in .storage\.runtime, with the destination placed
            // under the package content folder.
            string activityStoragePath = _fileSystem.Path.Combine(_projectModel.Directory, ".storage", ".runtime");
            string destinationFolderPath = _fileSystem.Path.Combine(_project.PackageContentFolder, ".storage", ".runtime");
            if (!_fileSystem.Directory.Exists(activityStoragePath))
            {
                return;
            }

            var groups = _settings.NugetFileGroupsRuntime.IsNullOrEmpty() ? _settings.NugetFileGroups : _settings.NugetFileGroupsRuntime;
            groups?.Add(new NugetFileGroup(activityStoragePath, "**", destinationFolderPath));
        }

        protected void CreateMandatoryFileGroups(IProjectPackageManager projectPackageManager)
        {
            // The list is created on demand so AddRange below always has a target.
            if (_settings.NugetFileGroups == null)
            {
                _settings.NugetFileGroups = new List<NugetFileGroup>();
            }

            var mandatoryFileGroups = projectPackageManager.GetMandatoryFileGroups(_project, Exclude(), false, ForceInclude());
            if (mandatoryFileGroups != null)
            {
                _settings.NugetFileGroups.AddRange(mandatoryFileGroups);
            }
        }

        /// <summary>
        /// Each helper appends to _settings independently.
        /// </summary>
        private void AddTags(IWorkflowProjectModel projectModel)
        {
            AddExpressionLanguageTags(projectModel);
            AddFactoryTag(projectModel);
            AddResourceCatalogTags(projectModel);
            AddEntitiesTag(projectModel);
        }

        private void TryAddUiPathTestCasesTag(ProjectPublishSettings projectPublishSettings)
        {
            if (HasTestCases(projectPublishSettings))
            {
                _settings.AddTag("UiPathTestCases");
            }
        }

        public bool HasTestCases(ProjectPublishSettings projectPublishSettings)
        {
            // True only for a template project or a RuntimeWithoutProcessPackageOnly output, and
            // only when at least one project item is a test case. A null item list counts as none.
            return (_project.IsTemplate || projectPublishSettings.PublishOutputType == PublishOutputType.RuntimeWithoutProcessPackageOnly) &&
                   (projectPublishSettings.AllProjectItems?.Any(x => x.IsTestCase) ?? false);
        }

        private void RemoveTestCasesEntriesFromFileCollection(ProjectPublishSettings projectPublishSettings)
        {
            // Test-case entries stay for templates and for the RuntimeWithoutProcessPackageOnly
            // and Tests outputs; every other output strips them.
            if (_project.IsTemplate || projectPublishSettings.PublishOutputType is PublishOutputType.RuntimeWithoutProcessPackageOnly or PublishOutputType.Tests)
            {
                return;
            }

            // Copied to a list first so the removals below do not modify the collection being
            // enumerated.
            var testCasesRelatedFilesAlreadyPresentInFileCollection = _project.DesignOptions.FileInfoCollection.OfType<TestCaseFileInfo>().ToList();

            foreach (var fileInfo in testCasesRelatedFilesAlreadyPresentInFileCollection)
            {
                _project.DesignOptions.FileInfoCollection.Remove(fileInfo);
            }
        }

        private void RemoveFileTemplateEntriesFromFileCollection()
        {
            // Template entries are kept only when the project itself is a template.
            if (_project.IsTemplate)
            {
                return;
            }

            var templateRelatedFilesAlreadyPresentInFileCollection = _project
                                                                     .DesignOptions
                                                                     .FileInfoCollection
                                                                     .OfType<TemplateFileInfo>()
                                                                     .ToList();

            foreach (var fileInfo in templateRelatedFilesAlreadyPresentInFileCollection)
            {
                _project.DesignOptions.FileInfoCollection.Remove(fileInfo);
            }
        }

        /// <summary>
        /// Cleanup here copies the packed project's version onto the model's internal project,
        /// saves it, and then defers to the base cleanup. Analyzer cleanup is skipped when no
        /// packer was supplied.
        /// </summary>
        public override void Cleanup()
        {
            _analyzerResultsPacker?.Cleanup(true);
            IWorkflowProject workflowProject = _projectModel?.InternalProject;
            if (workflowProject != null)
            {
                workflowProject.UpdateProjectVersion(_project.ProjectVersion);
                _projectRepository?.Save(workflowProject);
            }

            base.Cleanup();
        }

        private void AddExpressionLanguageTags(IWorkflowProjectModel project)
        {
            string[] languageTags = null;

            // Expression languages other than these two add no language tags.
            switch (project.ExpressionLanguage)
            {
                case ExpressionLanguage.VisualBasic:
                    languageTags = PackageTags.VBTags;
                    break;
                case ExpressionLanguage.CSharp:
                    languageTags = PackageTags.CSharpTags;
                    break;
            }

            languageTags?.ForEach(
                tag =>
                {
                    _settings.AddTag(tag);
                });
        }

        private void AddFactoryTag(IWorkflowProjectModel workflowProject)
        {
            // The factory tag is added only when the settings ask for the source project's tag.
            if (!_settings.UseSourceProjectFactoryTag)
            {
                return;
            }

            _settings.AddTag(workflowProject.FactoryTag);
        }

        protected void SaveProject()
        {
            _projectRepository.Save(_project);
        }

        /// <summary>
        /// Nothing is saved when the version never changed; otherwise CurrentVersion is restored
        /// and saved. Any exception is traced and not rethrown, so error handling itself cannot
        /// fail.
        /// </summary>
        public override void HandleErrorOrCancel()
        {
            try
            {
                if (_project.ProjectVersion.Equals(_settings.CurrentVersion))
                {
                    return;
                }

                _project.UpdateProjectVersion(_settings.CurrentVersion);
                SaveProject();
            }
            catch (Exception e)
            {
                e.Trace();
            }
        }

        private void AddResourceCatalogTags(IWorkflowProjectModel workflowProject)
        {
            // A project without tags adds nothing.
            if (workflowProject.Tags is null)
            {
                return;
            }

            foreach (var tag in workflowProject.Tags)
            {
                var stringToAdd = GetPackageSafeTag(tag);
                _settings.AddTag(stringToAdd);
            }
        }

        private void AddEntitiesTag(IWorkflowProjectModel workflowProject)
        {
            // A null model, null stores or zero stores all yield null or 0 here and skip the tag.
            if (workflowProject?.EntitiesStores?.Count() is null or 0)
            {
                return;
            }

            _settings.AddTag("UiPathEntities");
        }

        private static string GetPackageSafeTag(ProjectTag tag)
        {
            // Only spaces are replaced. For example, a tag whose text is "Invoice Processing"
            // becomes "Invoice%20Processing".
            return tag.ToString().Replace(" ", TagSpaceEncode);
        }

        private static bool ShouldExportMetadata(ProjectPublishSettings projectPublishSettings)
        {
            // Only these two runtime output types export metadata.
            return projectPublishSettings.PublishOutputType is PublishOutputType.RuntimeWithProcessPackageSeparateOutput or PublishOutputType.RuntimeWithoutProcessPackageOnly;
        }

        #endregion
    }
}
