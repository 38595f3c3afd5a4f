/*
 * Runs the shared setup and teardown of a project publish on top of the base processor. Setup
 * generates custom assemblies, exports analyzer results, and collects package tags into the
 * settings. It also drops test case and file template entries from the clone's file collection
 * where they do not apply, opens a forms publish session, resolves the icon URL and stamps the new
 * version. It then saves the clone and appends the mandatory file groups. Exclusions join the
 * default .objects, .settings and .storage globs with ExcludeInternal, which subclasses override.
 * Cleanup releases the session and services and writes the clone's version back to the source
 * project, while HandleErrorOrCancel reverts the clone to the current version.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Threading.Tasks;
using UiPath.Project;
using UiPath.Project.ProjectData;
using UiPath.Project.ProjectData.Metadata;
using UiPath.Shared;
using UiPath.Shared.EnumerableExtensions;
using UiPath.Studio.App.FileSystem;
using UiPath.Studio.App.Project;
using UiPath.Studio.App.Utils;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Packaging;
using UiPath.Studio.Contracts.Publish;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.ProjectPackager.Publish.Models;
using UiPath.Studio.Plugin.Workflow.Contracts.WorkflowAnalyzer;
using UiPath.Studio.Plugin.Workflow.Contracts.AssemblyGenerator;
using UiPath.Studio.ProjectPackager.Packager.Models;
using UiPath.Studio.ProjectPackager.Packager.Services;
using UiPath.Studio.ProjectPackager.Publish.Services.Interfaces;
using UiPath.Studio.Workflow.Shared.Utilities;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    public class ProjectPublishProcessor : PublishProcessor
    {
        /// <summary>
        /// Spaces in project tags are replaced with this value, e.g. "Invoice Processing" becomes
        /// "Invoice%20Processing".
        /// </summary>
        private const string TagSpaceEncode = "%20";

        protected readonly ILoadingFormService _loadingFormService;
        protected readonly IWorkflowProjectRepository _projectRepository;

        private readonly IAnalyzerResultsPackerOperations _analyzerResultsPacker;
        protected readonly IGeneratedAssembliesRepairService _generatedAssembliesRepairService;

        protected readonly IFormsPublishProcessor _formsProcessor;
        private IDisposable _formsPublishSession;
        protected readonly IProjectPackageManager _projectPackageManager;

        private readonly IPublishCompilationWorkflowProvider _publishCompilationWorkflowProvider;

        public ProjectPublishProcessor(ProjectPublishProcessorServices services) : base(services.BaseServices)
        {
            _projectRepository = services.ProjectRepository;
            _loadingFormService = services.LoadingFormService;
            _analyzerResultsPacker = services.AnalyzerResultsPacker;
            _generatedAssembliesRepairService = services.GeneratedAssembliesRepairService;
            _formsProcessor = services.FormsProcessor;
            _projectPackageManager = services.ProjectPackageManager;
            _publishCompilationWorkflowProvider = services.PublishCompilationWorkflowProvider;
        }

        public override async Task<IWorkflowProject> SetupAsync(IWorkflowProjectModel projectModel, ProjectPublishSettings settings)
        {
            // The base setup assigns _projectModel, _settings and _project, which every step below
            // depends on.
            await base.SetupAsync(projectModel, settings);
            await ProjectPackagerHelper.GenerateCustomAssmeblies(_projectModel, settings, _loadingFormService, _generatedAssembliesRepairService);
            // The analyzer packer is optional here, so it is only called when it is present.
            _analyzerResultsPacker?.ExportRuleResults();
            // Metadata is exported only for ExportMetadata and TestCases publishes.
            if (ShouldExportMetadata(settings))
            {
                _analyzerResultsPacker?.ExportMetadata();
            }

            // Collects expression language, factory, resource catalog and entities tags into the
            // settings.
            AddTags(projectModel);
            TryAddUiPathTestCasesTag(settings);
            // Test case entries stay only for template projects or TestCases publishes, and file
            // template entries stay only for template projects.
            RemoveTestCasesEntriesFromFileCollection(settings);
            RemoveFileTemplateEntriesFromFileCollection();
            // The returned session is kept so that Cleanup can dispose it.
            _formsPublishSession = await _formsProcessor.SetupAsync(_projectModel, settings);

            // When an icon URL is given, the icon is saved into the source model and the clone's
            // IconUrl is copied from the source model's publish data.
            if (settings.PackageIconUrl != null)
            {
                PackageIconUtils.TrySaveIcon(settings.PackageIconUrl?.OriginalString, projectModel, _fileSystem);
                _project.PublishData.IconUrl = projectModel.PublishData.IconUrl;
            }
            // _settings is the same object as settings, so this rewrites its icon URL. A URL with
            // a non-empty original string is kept, while a null or empty one is replaced by the
            // project's absolute icon URL.
            _settings.PackageIconUrl = settings.PackageIconUrl?.OriginalString?.IsNullOrEmpty() == false ? settings.PackageIconUrl : PackageIconUtils.GetAbsoluteIconUrl(projectModel);
            // The clone now carries the new version, which Cleanup copies back to the source
            // project and HandleErrorOrCancel undoes.
            _project.UpdateProjectVersion(_settings.NewVersion);
            SaveProject();
            // Mandatory groups are computed from the saved clone and appended after any groups
            // added so far; subclass additions made after this setup follow them.
            CreateMandatoryFileGroups(_projectPackageManager);
            _publishCompilationWorkflowProvider.ResetInjectedWorkflows();

            return _project;
        }

        /// <summary>
        /// Patterns are built with Path.Combine, so they use the platform separator, e.g.
        /// ".objects\**" on Windows.
        /// </summary>
        protected static IEnumerable<string> GetDefaultExclude()
        {
            yield return Path.Combine(".objects", "**");
            yield return Path.Combine(".settings", "**");
            yield return Path.Combine(".storage", "**");
        }
        
        /// <summary>
        /// Default patterns come first, followed by whatever the subclass adds.
        /// </summary>
        protected IEnumerable<string> Exclude() => GetDefaultExclude().Concat(ExcludeInternal());
        protected virtual IEnumerable<string> ExcludeInternal() => Enumerable.Empty<string>();
        protected virtual IEnumerable<string> ForceInclude() => Enumerable.Empty<string>();

        /// <summary>
        /// Returns without changes when the project has no .objects folder. A failure in HasObjects
        /// is only traced, so the file group is still added, just without the UiPathObjects tag.
        /// </summary>
        protected async Task AddObjectsToSettings(IWorkflowProjectModel workflowProject, string destinationFolder)
        {
            var objectsPath = _fileSystem.Path.Combine(_projectModel.Directory, ".objects");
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

            // The group is added to the runtime list when that list has entries, otherwise to the
            // main list, which the base setup creates if it is null.
            var fileGroups = _settings.NugetFileGroupsRuntime.IsNullOrEmpty()
                ? _settings.NugetFileGroups
                : _settings.NugetFileGroupsRuntime;
            fileGroups!.Add(new NugetFileGroup(objectsPath, "**", destinationFolder));
        }

        protected async Task AddSettingsToSettings(string destinationFolder)
        {
            var folder = _fileSystem.Path.Combine(_projectModel.Directory, ".settings");
            if (!_fileSystem.Directory.Exists(folder))
            {
                return;
            }

            // The main list skips the Development subfolder, while the runtime list, if present,
            // skips both Development and Staging.
            _settings.NugetFileGroups.Add(new NugetFileGroup(folder, "**", destinationFolder, new[] { $"{ProjectConfiguration.Development}\\**" }));
            _settings.NugetFileGroupsRuntime?.Add(new NugetFileGroup(folder, "**", destinationFolder, new[] { $"{ProjectConfiguration.Development}\\**", $"{ProjectConfiguration.Staging}\\**" }));
        }

        /// <summary>
        /// Maps the project's .storage/.runtime folder to the same relative path under the package
        /// content folder; nothing is added if the folder is absent.
        /// </summary>
        protected void AddActivityStorageToSettings()
        {
            var activityStorage = _fileSystem.Path.Combine(_projectModel.Directory, ".storage", ".runtime");
            var contentActivityStorage = _fileSystem.Path.Combine(_project.PackageContentFolder, ".storage", ".runtime");
            if (!_fileSystem.Directory.Exists(activityStorage))
            {
                return;
            }

            // Uses the same choice as AddObjectsToSettings: the runtime list when it has entries,
            // otherwise the main list.
            var fileGroups = _settings.NugetFileGroupsRuntime.IsNullOrEmpty() ? _settings.NugetFileGroups : _settings.NugetFileGroupsRuntime;
            fileGroups?.Add(new NugetFileGroup(activityStorage, "**", contentActivityStorage));
        }

        /// <summary>
        /// Makes sure the main list exists, then appends whatever the package manager returns for
        /// the clone with the current exclude and force-include patterns; a null result adds
        /// nothing.
        /// </summary>
        protected void CreateMandatoryFileGroups(IProjectPackageManager projectPackageManager)
        {
            if (_settings.NugetFileGroups == null)
                _settings.NugetFileGroups = new List<NugetFileGroup>();

            var mandatoryFileGroups = projectPackageManager.GetMandatoryFileGroups(_project, Exclude(), false, ForceInclude());
            if (mandatoryFileGroups != null)
                _settings.NugetFileGroups.AddRange(mandatoryFileGroups);
        }

        /// <summary>
        /// Each helper writes into _settings through AddTag.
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
                _settings.AddTag("UiPathTestCases");
        }

        /// <summary>
        /// Test cases only count for a template project or a TestCases publish; then any project
        /// item that is an ITestCase makes this true.
        /// </summary>
        public bool HasTestCases(ProjectPublishSettings projectPublishSettings)
        {
            if (!_project.IsTemplate && projectPublishSettings.PublishOutputType != PublishOutputType.TestCases)
            {
                return false;
            }
            // A null AllProjectItems list yields false.
            return projectPublishSettings.AllProjectItems?.Any(item => item is ITestCase) == true;
        }

        private void RemoveTestCasesEntriesFromFileCollection(ProjectPublishSettings projectPublishSettings)
        {
            // Uses the same condition as HasTestCases. The entries are copied to a list first so
            // that removing them does not alter the sequence being enumerated.
            if (!_project.IsTemplate && projectPublishSettings.PublishOutputType != PublishOutputType.TestCases)
            {
                var testCaseFileInfos = _project.DesignOptions.FileInfoCollection.OfType<TestCaseFileInfo>().ToList();
                foreach (var testCaseFileInfo in testCaseFileInfos)
                {
                    _project.DesignOptions.FileInfoCollection.Remove(testCaseFileInfo);
                }
            }
        }

        private void RemoveFileTemplateEntriesFromFileCollection()
        {
            // Template projects keep their template entries.
            if (_project.IsTemplate)
            {
                return;
            }
            var fileTemplateFileInfos = _project.DesignOptions.FileInfoCollection.OfType<TemplateFileInfo>().ToList();
            foreach (var fileTemplateFileInfo in fileTemplateFileInfos)
            {
                _project.DesignOptions.FileInfoCollection.Remove(fileTemplateFileInfo);
            }
        }

        /// <summary>
        /// Each collaborator may be null, for example when setup never ran, so each is called
        /// conditionally.
        /// </summary>
        public override void Cleanup()
        {
            _generatedAssembliesRepairService?.Cleanup(_projectModel);
            _analyzerResultsPacker?.Cleanup(true);
            _formsPublishSession?.Dispose();

            // Writes the clone's version back to the source project and saves it. This must happen
            // before base.Cleanup, which sets _project to null.
            if (_projectModel != null)
            {
                _projectModel.InternalProject?.UpdateProjectVersion(_project.ProjectVersion);
                _projectRepository?.Save(_projectModel.InternalProject);
            }

            base.Cleanup();
        }

        /// <summary>
        /// Only Visual Basic and C# add tags; any other language leaves tags null and adds nothing.
        /// </summary>
        private void AddExpressionLanguageTags(IWorkflowProjectModel project)
        {
            string[] tags = null;
            switch (project.ExpressionLanguage)
            {
                case ExpressionLanguage.VisualBasic:
                    tags = PackageTags.VBTags;
                    break;
                case ExpressionLanguage.CSharp:
                    tags = PackageTags.CSharpTags;
                    break;
            }

            tags?.ForEach(tag => _settings.AddTag(tag));
        }

        private void AddFactoryTag(IWorkflowProjectModel workflowProject)
        {
            // The source project's factory tag is added only when the settings ask for it.
            if (!_settings.UseSourceProjectFactoryTag)
                return;

            _settings.AddTag(workflowProject.FactoryTag);
        }

        protected void SaveProject()
        {
            _projectRepository.Save(_project);
        }

        public override void HandleErrorOrCancel()
        {
            try
            {
                // Nothing is written if the clone still has the current version. Otherwise the
                // version is reverted and saved, and any exception is traced rather than rethrown.
                if (_project.ProjectVersion.Equals(_settings.CurrentVersion))
                    return;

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
            // A project with no tag list adds nothing.
            if(workflowProject.Tags == null)
            {
                return;
            }
            
            foreach(ProjectTag tag in workflowProject.Tags)
            {
               var name = GetPackageSafeTag(tag);
               _settings.AddTag(name);
            }
        }

        private void AddEntitiesTag(IWorkflowProjectModel workflowProject)
        {
            // A null model, a null store list and an empty store list all skip the tag.
            var count = workflowProject?.EntitiesStores?.Count();
            if (count is null or 0)
            {
                return;
            }
            
            _settings.AddTag("UiPathEntities");
        }

        private static string GetPackageSafeTag(ProjectTag tag)
        {
            return tag.ToString().Replace(" ", TagSpaceEncode);
        }

        private static bool ShouldExportMetadata(ProjectPublishSettings projectPublishSettings)
        {
            return projectPublishSettings.PublishOutputType is PublishOutputType.ExportMetadata or PublishOutputType.TestCases;
        }
    }
}
