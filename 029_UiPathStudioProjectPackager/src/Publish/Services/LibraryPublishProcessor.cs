/*
 * Prepares the settings for packaging a library project: SetupAsync runs the base setup, then
 * UpdateSettings adds NuGet file groups, tags and metadata to the shared _settings, then the
 * project is saved. UpdateSettings works in a fixed order: it detects resource files, optionally
 * splits design and runtime file groups, and adds objects, settings and activity storage. It then
 * adds file templates and execution templates, and finally sets tags and the package list.
 * Template files and metadata are written to temporary folders whose paths are recorded in
 * _temporaryFolderToRemove. Cleanup deletes those folders, removes web service and dependency
 * files from the project directory, then runs the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using UiPath.Models;
using UiPath.Project;
using UiPath.Project.ProjectData.Metadata;
using UiPath.Project.TriggerCache;
using UiPath.Shared;
using UiPath.Shared.Extensions;
using UiPath.Studio.Activities.Api.Analyzer.Models;
using UiPath.Studio.ActivitiesLibrary.Interfaces;
using UiPath.Studio.Analyzer.Activities;
using UiPath.Studio.App;
using UiPath.Studio.App.FileSystem;
using UiPath.Studio.Commands;
using UiPath.Studio.Commands.Handlers;
using UiPath.Studio.Constants;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.ActivitiesGenerator;
using UiPath.Studio.Contracts.Analytics;
using UiPath.Studio.Contracts.Events.Build;
using UiPath.Studio.Contracts.EventsBusMessages;
using UiPath.Studio.Contracts.Logs;
using UiPath.Studio.Contracts.OnlineServices.Models;
using UiPath.Studio.Contracts.Packaging;
using UiPath.Studio.Contracts.Publish;
using UiPath.Studio.Contracts.Validation.Models;
using UiPath.Studio.Contracts.Validation.Services.References;
using UiPath.Studio.Entities;
using UiPath.Studio.Enums;
using UiPath.Studio.Extensions;
using UiPath.Studio.JitAssemblyCompiler;
using UiPath.Studio.ModernWizard;
using UiPath.Studio.Platform.PackageInfo.Native.Models;
using UiPath.Studio.Platform.Settings.Services.Interfaces;
using UiPath.Studio.Plugin.CodeAnalysis.Contracts.Services;
using UiPath.Studio.Plugin.Workflow.Analyzer;
using UiPath.Studio.Plugin.Workflow.CodeAnalysis;
using UiPath.Studio.Plugin.Workflow.Contracts;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.ProjectPackager.Publish.Models;
using UiPath.Studio.Plugin.Workflow.Shared.ActivitiesGenerator;
using UiPath.Studio.Plugin.Workflow.Shared.BackgroundProcess;
using UiPath.Studio.Plugin.Workflow.Shared.ClientApi;
using UiPath.Studio.Plugin.Workflow.Shared.Extensions;
using UiPath.Studio.Plugin.Workflow.Shared.Platform;
using UiPath.Studio.Plugin.Workflow.Shared.Policy;
using UiPath.Studio.Plugin.Workflow.Shared.Project;
using UiPath.Studio.Plugin.Workflow.Shared.Project.Interfaces;
using UiPath.Studio.Plugin.Workflow.Shared.Plugins;
using UiPath.Studio.Plugin.Workflow.Shared.Validation.Conflicts;
using UiPath.Studio.Plugin.Workflow.Validation;
using UiPath.Studio.ProjectPackager.Publish.Services.Interfaces;
using UiPath.Studio.ProjectPackager.Publish.Services.Interfaces.Filters;
using UiPath.Studio.ProjectPackager.WorkflowPublishProject;
using UiPath.Studio.ProjectRTSContentSynchronization.Orchestrator;
using UiPath.Studio.ProjectTriggerException.Model;
using UiPath.Studio.Shared.Utilities;
using UiPath.Studio.SourceControl.Contracts.SourceControlRepository;
using UiPath.Studio.SourceControl.Contracts.SourceControlRepository.EventArgs;
using UiPath.Studio.SourceControl.Contracts.SourceControlRepository.Enums;
using UiPath.Studio.StudioDesigner.Composition.Hosted;
using UiPath.Studio.StudioSplash;
using UiPath.Studio.ViewModel;
using UiPath.Studio.Widgets.OperationInformation;
using UiPath.Studio.Workflow.Shared.ExecutionTemplates;
using UiPath.Studio.Workflow.Shared.Utilities;
using UiPath.Studio.Workflow.Shared.Utilities.CavyHelpers;
using UiPath.Studio.Workflow.Shared.Validations;
using UiPath.Studio.Platform.Persistable.Plugins.Impl;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    public sealed class LibraryPublishProcessor : ProjectPublishProcessor
    {
        private readonly IWebServiceFileManager _webServiceFileManager;
        private readonly IExcludedFilesFilterService _excludedFilesFilterService;
        private readonly IRuntimeDependencyService _runtimeDependencyService;
        private readonly IOutputLoggerService _outputLoggerService;
        /// <summary>
        /// Paths of temporary folders created by the two template methods. They are deleted in
        /// RemoveTemporaryFolders, and the list itself is never cleared.
        /// </summary>
        private readonly List<string> _temporaryFolderToRemove = new List<string>();

        public LibraryPublishProcessor(LibraryPublishProcessorServices services)
            : base(services.BaseServices)
        {
            _webServiceFileManager = services.WebServiceFileManager;
            _excludedFilesFilterService = services.ExcludedFilesFilterService;
            _runtimeDependencyService = services.RuntimeDependencyService;
            _outputLoggerService = services.OutputLoggerService;
        }

        /// <summary>
        /// UpdateSettings reads _settings, _project and _projectModel, so it runs after the base
        /// setup. SaveProject comes after it, so that execution templates added to the private
        /// workflows list are included when the project is saved.
        /// </summary>
        public override async Task<IWorkflowProject> SetupAsync(IWorkflowProjectModel projectModel, ProjectPublishSettings settings)
        {
            await base.SetupAsync(projectModel, settings);

            await UpdateSettings(projectModel, settings);

            SaveProject();

            return _project;
        }

        /// <summary>
        /// Built lazily on each enumeration. It joins the base exclusions with Process and
        /// FlowChart templates and with execution templates that count as private.
        /// </summary>
        public override IEnumerable<string> ExcludeFromCompilation =>
            Exclude().Concat(FileTemplates()).Concat(PrivateExecutionTemplates());

        /// <summary>
        /// For libraries, the extra exclusions are the test-related files that the filter service
        /// reports for the current project model.
        /// </summary>
        protected override IEnumerable<string> ExcludeInternal() =>
            _excludedFilesFilterService
                .GetExcludedTestRelatedFiles(_projectModel);
        /// <summary>
        /// Only Process and FlowChart templates are excluded from compilation, and only their
        /// relative file names are returned.
        /// </summary>
        private IEnumerable<string> FileTemplates() =>
            _projectModel.GetAllFileInfo<TemplateFileInfo>()
                .Where(t =>
                    t.TemplateType == WorkflowDocumentType.Process ||
                    t.TemplateType == WorkflowDocumentType.FlowChart)
                .Select(item => item.FileName);

        /// <summary>
        /// The trailing "?? true" matters. If InternalProject, DesignOptions, LibraryOptions or
        /// PrivateWorkflows is null, every execution template is treated as private and excluded.
        /// File names are compared without regard to case.
        /// </summary>
        private IEnumerable<string> PrivateExecutionTemplates() =>
            _projectModel.GetAllFileInfo<ExecutionTemplateFileInfo>()
                .Where(t => _projectModel.InternalProject?.DesignOptions?.LibraryOptions?.PrivateWorkflows?.Contains(t.FileName, PathComparer.OrdinalIgnoreCase) ?? true)
                .Select(item => item.FileName);

        /// <summary>
        /// The null check lets Cleanup run even when setup never assigned a project model.
        /// Temporary folders and the base cleanup are handled either way.
        /// </summary>
        public override void Cleanup()
        {
            if (_projectModel != null)
            {
                _webServiceFileManager
                    .CleanWebServicesFromRoot(
                        _projectModel.Directory,
                        _projectModel.ReferencedWebServices.Select(rws => rws.ToProjectWebService()).ToList());

                _runtimeDependencyService.CleanDependencyFile(_projectModel.Directory);
            }

            RemoveTemporaryFolders();

            base.Cleanup();
        }

        /// <summary>
        /// Each folder is deleted recursively. A failure is only traced and the loop goes on, so
        /// one locked folder does not stop the others from being removed.
        /// </summary>
        private void RemoveTemporaryFolders()
        {
            foreach (var temporaryFolder in _temporaryFolderToRemove)
            {
                try
                {
                    _fileSystem.Directory.Delete(temporaryFolder, true);
                }
                catch (Exception e)
                {
                    e.Trace();
                }
            }
        }

        private async Task UpdateSettings(IWorkflowProjectModel workflowProject, ProjectPublishSettings projectPublishSettings)
        {
            // This runs before any file group is added below, so the files that this method
            // packages do not affect the result.
            _settings.HasResourceFiles = await HasResourceFiles();

            // The split takes a snapshot of the current file groups. Template folders added later
            // in this method therefore land only in the design groups, not in
            // NugetFileGroupsRuntime.
            if (projectPublishSettings.SplitOutput)
            {
                SplitDesignAndRuntimeFilegroups();
            }

            // The objects are packaged under contentFiles\any\any\.objects, relative to the
            // package root.
            await AddObjectsToSettings(workflowProject, _fileSystem.Path.Combine("contentFiles\\any\\any", ".objects"));

            await AddSettingsToSettings(_fileSystem.Path.Combine(_project.PackageContentFolder, ".settings"));

            AddActivityStorageToSettings();

            AddFileTemplatesToSettings(workflowProject);

            AddExecutionTemplatesMetadataToSettings(workflowProject);

            if (workflowProject.ReferencedWebServices.Any())
            {
                _settings.AddTag("UiPathWebServices");
                _settings.AddTag("UiPathActivities");
            }

            if (HasActivities(workflowProject, projectPublishSettings))
            {
                _settings.AddTag("UiPathActivities");
            }

            // A package list already supplied in the settings is kept. The project's packages are
            // used only when the list is null or empty.
            if (_settings.AllPackages.IsNullOrEmpty())
            {
                _settings.AllPackages = workflowProject.AllPackages.ToImmutableList();
            }
        }

        /// <summary>
        /// Splits the library output into two sets of file groups. For example, take design groups
        /// L (destination "lib...") and C (destination containing "content"). Runtime becomes [L
        /// excluding *.ViewModels.dll, C excluding *.xaml*, project.json and .project\**]. Design
        /// becomes [C, copy of L whose source is *.ViewModels.dll].
        /// </summary>
        private void SplitDesignAndRuntimeFilegroups()
        {
            var viewModelFileGroup = _settings.NugetFileGroups
                .Where(g => g.Destination.StartsWith("lib", StringComparison.InvariantCultureIgnoreCase))
                .ToList();

            // First throws InvalidOperationException when no destination starts with "lib", so at
            // least one such group is required. Only the first lib group is used as the template
            // for the new groups.
            var mainLibraryFileGroup = viewModelFileGroup.First();

            // Generate the runtime fileGroup from the design fileGroup
            var runtimeFilepaths = new List<NugetFileGroup>
            {
                new NugetFileGroup(
                    mainLibraryFileGroup.BasePath,
                    mainLibraryFileGroup.Source,
                    mainLibraryFileGroup.Destination,
                    mainLibraryFileGroup.Exclude.Concat(new[] { "*.ViewModels.dll" })),
            };

            // Matches "content" anywhere in the destination, ignoring case. Only the first match
            // gets a runtime counterpart.
            var templateFileGroups = _settings.NugetFileGroups.Where(g => g.Destination.Contains("content", StringComparison.InvariantCultureIgnoreCase)).ToList();
            if (templateFileGroups.Any())
            {
                // Path.Combine uses the platform separator, giving ".project\**" on Windows.
                var projectFilesExcludePattern = Path.Combine(".project", "**");
                var templateFileGroup = templateFileGroups.First();
                var excludePaths =
                    templateFileGroup.Exclude.Concat(new[] {
                        "*.xaml*",
                        "project.json",
                        projectFilesExcludePattern
                    });

                runtimeFilepaths.Add(new NugetFileGroup(
                    templateFileGroup.BasePath,
                    templateFileGroup.Source,
                    templateFileGroup.Destination,
                    excludePaths));
            }

            _settings.NugetFileGroupsRuntime = runtimeFilepaths;

            // Generate the viewModel fileGroup from the design fileGroup
            var viewModelFileGroupNew = new List<NugetFileGroup>
            {
                new NugetFileGroup(
                    mainLibraryFileGroup.BasePath,
                    "*.ViewModels.dll",
                    mainLibraryFileGroup.Destination,
                    mainLibraryFileGroup.Exclude),
            };

            // Every lib group is removed, not just the first, and replaced by the single
            // ViewModels group. Enumerable.Except also drops duplicate groups from the result.
            _settings.NugetFileGroups = _settings.NugetFileGroups
                .Except(viewModelFileGroup)
                .Concat(viewModelFileGroupNew)
                .ToList();
        }

        /// <summary>
        /// Does nothing without an internal project. Otherwise it packages Process and FlowChart
        /// templates that exist on disk and are not private, together with a templates.json
        /// describing them.
        /// </summary>
        private void AddFileTemplatesToSettings(IWorkflowProjectModel workflowProject)
        {
            var internalProject = workflowProject.InternalProject;
            if (internalProject == null)
            {
                return;
            }

            var templateFileInfos = new List<TemplateFileInfo>();
            var templates = internalProject
                            ?.DesignOptions
                            ?.FileInfoCollection
                            ?.OfType<TemplateFileInfo>()
                            ?.Where(t => t.TemplateType == WorkflowDocumentType.Process
                            || t.TemplateType == WorkflowDocumentType.FlowChart)
                        ?? Enumerable.Empty<TemplateFileInfo>();
            foreach (var template in templates)
            {
                if (_fileSystem.File.Exists(Path.Combine(internalProject.ProjectDirectory, template.FileName)) &&
                    !(internalProject?.DesignOptions?.LibraryOptions?.PrivateWorkflows?.Contains(template.FileName, PathComparer.OrdinalIgnoreCase) ?? false))
                {
                    templateFileInfos.Add(template);
                    // A test case template with a data variation file is still packaged. Only a
                    // warning naming the template is logged.
                    if (template is TestCaseTemplateFileInfo testCaseTemplate && !testCaseTemplate.DataVariationFilePath.IsNullOrWhiteSpace())
                    {
                        _outputLoggerService.Log(
                            new LogEventArgs(
                                DateTime.Now,
                                string.Format(LocalizationResources.strings.LibraryPublish_TestCaseTemplate_WarningMessage, template.FileName),
                                LogLevel.Warning)
                        );
                    }
                }
            }

            if (templateFileInfos.Any())
            {
                // The folder is recorded straight away, so Cleanup removes it even if a copy below
                // fails.
                var tempFolder = _fileSystem.GetTemporaryDirectory();
                _temporaryFolderToRemove.Add(tempFolder);

                foreach (var templateFileName in templateFileInfos.Select(t => t.FileName))
                {
                    // Template file names are relative to the project directory. Keeping them
                    // under tempFolder preserves their subfolders, which are created first because
                    // File.Copy does not create directories.
                    var destPath = _fileSystem.Path.Combine(tempFolder, templateFileName);
                    var directory = _fileSystem.Path.GetDirectoryName(destPath);
                    if (!_fileSystem.Directory.Exists(directory))
                    {
                        _fileSystem.Directory.CreateDirectory(directory);
                    }

                    _fileSystem.File.Copy(templateFileName.MakeAbsolute(internalProject.ProjectDirectory), destPath, true);
                }

                var tempFile = Path.Combine(tempFolder, "templates.json");
                // The metadata covers every included template, including test cases that triggered
                // the warning.
                var metadataToSave = JsonConvert.SerializeObject(templateFileInfos);
                _fileSystem.File.WriteAllText(tempFile, metadataToSave);

                // The target framework and expression language are both part of the destination. A
                // template ends up under contentFiles\any\any\.templates\{framework}\{language}\
                // with its relative path kept.
                _settings.NugetFileGroups.Add(new NugetFileGroup(
                    tempFolder,
                    "**",
                    string.Format("contentFiles\\any\\any\\.templates\\{0}\\{1}", internalProject.TargetFramework, internalProject.ExpressionLanguage))
                );

                _settings.AddTag("UiPathStudioFileTemplates");
            }
        }

        /// <summary>
        /// Execution templates that exist on disk and are not already private are packaged as
        /// metadata only. Each one is also added to the project's private workflows.
        /// </summary>
        private void AddExecutionTemplatesMetadataToSettings(IWorkflowProjectModel workflowProject)
        {
            var internalProject = workflowProject.InternalProject;
            if (internalProject == null)
            {
                return;
            }

            var templateFileInfos = new List<ExecutionTemplateFileInfo>();
            var templates = internalProject
                            ?.DesignOptions
                            ?.FileInfoCollection
                            ?.OfType<ExecutionTemplateFileInfo>()
                        ?? Enumerable.Empty<ExecutionTemplateFileInfo>();
            foreach (var template in templates)
            {
                if (_fileSystem.File.Exists(Path.Combine(internalProject.ProjectDirectory, template.FileName)) &&
                    !(internalProject?.DesignOptions?.LibraryOptions?.PrivateWorkflows?.Contains(template.FileName, PathComparer.OrdinalIgnoreCase) ?? false))
                {
                    templateFileInfos.Add(template);
                    // _project.DesignOptions.LibraryOptions.PrivateWorkflows is accessed without
                    // null checks, so it must be non-null here. SetupAsync saves the project after
                    // this runs.
                    _project.DesignOptions.LibraryOptions.PrivateWorkflows.Add(template.FileName);
                }
            }

            if (templateFileInfos.Any())
            {
                var tempFolder = _fileSystem.GetTemporaryDirectory();
                _temporaryFolderToRemove.Add(tempFolder);
                var tempFile = Path.Combine(tempFolder, "execution_templates_metadata.json");
                var metadataToSave = JsonConvert.SerializeObject(
                    templateFileInfos.Select(t =>
                    {
                        // Removes the ".templates" folder prefix, so the display name is derived
                        // from the bare template name. TypeName below still uses the full file
                        // name.
                        var templateNameWithoutExtension = t.FileName.Replace(".templates" + Path.DirectorySeparatorChar, string.Empty);
                        var fullyQualifiedClassName = $"{GenerateClassUtils.ComputeNamespace(templateNameWithoutExtension, internalProject.Name, ".")}.{GenerateClassUtils.ComputeClassName(templateNameWithoutExtension)}";
                        // Drops everything up to and including the first dot, for example "A.B.C"
                        // becomes "B.C". With no dot, IndexOf returns -1, the start index becomes
                        // 0 and the whole string is kept.
                        var classNameWithoutNamespace = fullyQualifiedClassName[(fullyQualifiedClassName.IndexOf('.') + 1)..] ?? "";
                        return new ExecutionTemplatePackageMetadata
                        {
                            DisplayName = classNameWithoutNamespace,
                            AssemblyName = internalProject.Name,
                            TypeName = $"{GenerateClassUtils.ComputeNamespace(t.FileName, internalProject.Name, ".")}.{GenerateClassUtils.ComputeClassName(t.FileName)}"
                        };
                    })
                );
                _fileSystem.File.WriteAllText(tempFile, metadataToSave);
                // Unlike file templates, the destination includes only the target framework and
                // not the expression language.
                _settings.NugetFileGroups.Add(new NugetFileGroup(tempFolder, "**", string.Format("contentFiles\\any\\any\\.templates\\{0}", internalProject.TargetFramework)));

                _settings.AddTag("UiPathStudioExecutionTemplates");
            }
        }

        /// <summary>
        /// Returns true when at least one workflow source file is not in the private workflows
        /// list. The check ignores case. InternalProject, DesignOptions and LibraryOptions are
        /// dereferenced without null checks.
        /// </summary>
        private bool HasActivities(IWorkflowProjectModel workflowProject, ProjectPublishSettings projectPublishSettings)
        {
            var privateWorkflows = workflowProject.InternalProject.DesignOptions.LibraryOptions.PrivateWorkflows;
            var sourceFiles = GetSourceFiles(projectPublishSettings);

            if (sourceFiles == null)
            {
		 return false;
	    }

            return sourceFiles.Any(filePath =>
                   !privateWorkflows.Contains(filePath, PathComparer.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Prefers the non-empty locations of library file items from the publish settings. The
        /// package manager's source paths are used only when AllProjectItems is null, so an empty
        /// item list yields no files rather than a fallback.
        /// </summary>
        private IEnumerable<string> GetSourceFiles(ProjectPublishSettings projectPublishSettings)
        {
            var locationFilters = projectPublishSettings.AllProjectItems
                                  ?.Where(projectItem => projectItem is ILibraryFileProjectItem)
                                      .Select(projectItem => projectItem.Location)
                                    ?.Where(location => !location.IsNullOrEmpty());

            var locations = locationFilters ?? _projectPackageManager.GetSourceFilePaths(_project);
            // Paths are made relative to the project directory before filtering by workflow
            // extension, for example C:\P\Sub\Main.xaml with directory C:\P becomes Sub\Main.xaml.
            // This matches the relative form stored in private workflows.
            var @files = locations.Select(file => Path.GetRelativePath(_project.ProjectDirectory, file))
                                  .Where(f => f.HasWorkflowExtension());
            return @files;
        }

        /// <summary>
        /// Checks if the project has resource files not related to the web services.
        /// </summary>
        private async Task<bool> HasResourceFiles()
        {
            // Settings, entities, analysis, web services and project metadata folders are
            // excluded, so files the processor packages separately do not count as resources.
            var excludedFiles = Exclude().Concat(GetSettingsExclude())
                                         .Concat(GetEntitiesExclude())
                                         .Concat(GetAnalyzerExclude())
                                         .Concat(GetWebServicesExclude())
                                         .Concat(GetMetadatasExclude());
            // The file scan runs on a thread pool thread through Task.Run.
            var resourceFiles = await Task.Run(() => _projectPackageManager.GetResourceFiles(_project, excludedFiles));
            var projectFile = "project.json";
            var packageBindingsFile = "bindings.json";
            var packageBindingsFileLatest = "bindings_v2.json";
            // The name checks are exact and case-sensitive. Only a root-level project.json,
            // bindings.json or bindings_v2.json is ignored; for example Sub\project.json still
            // counts as a resource.
            return resourceFiles.Where(s => !s.EndsWith(".xaml")
                                          && !s.EndsWith(".dll")
                                          && !WorkflowProjectConstants.IsWorkflowSatellite(s)
                                          && s != projectFile
                                          && s != packageBindingsFile
                                          && s != packageBindingsFileLatest)
                                .Any();
        }

        /// <summary>
        /// Each helper yields one backslash glob pattern relative to the project root, which
        /// HasResourceFiles joins into its exclusion list.
        /// </summary>
        private static IEnumerable<string> GetSettingsExclude()
        {
            yield return ".settings\\**";
        }

        private static IEnumerable<string> GetEntitiesExclude()
        {
            yield return ".entities\\**";
        }

        private static IEnumerable<string> GetAnalyzerExclude()
        {
            yield return ".analysis\\**";
        }

        private static IEnumerable<string> GetWebServicesExclude()
        {
            yield return "Services\\**";
        }


        private static IEnumerable<string> GetMetadatasExclude()
        {
            yield return ".project\\**";
        }

    }
}
