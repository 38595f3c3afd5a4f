/*
 * Prepares a library project for NuGet packing on top of the shared project pack processor.
 * SetupAsync runs the base setup, then fills the inherited _settings with file groups, tags and
 * flags, and saves the project. ExcludeFromCompilation keeps test-related files, test-case file
 * templates and execution templates out of the build. Template content is staged in temporary
 * folders that are recorded in _temporaryFolderToRemove, and Cleanup deletes them along with web
 * service and runtime dependency files left in the project root.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using UiPath.Activities.Contracts;
using UiPath.Models;
using UiPath.Packaging.E2ETracing;
using UiPath.Project;
using UiPath.Project.ProjectData;
using UiPath.Project.ProjectData.Metadata;
using UiPath.Shared;
using UiPath.Shared.Extensions;
using UiPath.Studio.Analyzer;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.App.FileSystem;
using UiPath.Studio.App.Services;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.ActivitiesGenerator;
using UiPath.Studio.Contracts.Logs;
using UiPath.Studio.Contracts.Packaging;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.Contracts.Publish;
using UiPath.Studio.Contracts.Utils;
using UiPath.Studio.ProjectPackager.Publish.Models;
using UiPath.Studio.Plugin.Workflow.Shared.Project.Interfaces;
using UiPath.Studio.ProjectPackager.LocalizationResources;
using UiPath.Studio.ProjectPackager.Publish.Services.Interfaces.Filters;
using UiPath.Studio.Shared.Utilities;
using UiPath.Studio.Workflow.Shared.ExecutionTemplates;
using UiPath.Studio.Workflow.Shared.Utilities;
using UiPath.WebService.AssemblyGeneration;
using UiPath.WebService.AssemblyGeneration.Web;
using UiPath.WorkflowCompiler.Core.Services;

namespace UiPath.Studio.ProjectPackager.Publish.Services;

public sealed class LibraryPackProcessor : ProjectPackProcessor
{
    private readonly IWebServiceFileManager _webServiceFileManager;
    private readonly IExcludedFilesFilterService _excludedFilesFilterService;
    private readonly IRuntimeDependencyService _runtimeDependencyService;
    private readonly IOutputLoggerService _outputLoggerService;
    /// <summary>
    /// Temporary folders created while templates are staged during setup; Cleanup deletes them, so
    /// they must outlive packing.
    /// </summary>
    private readonly List<string> _temporaryFolderToRemove = [];

    public LibraryPackProcessor(LibraryPackProcessorServices services)
        : base(services.BaseServices)
    {
        _webServiceFileManager = services.WebServiceFileManager;
        _excludedFilesFilterService = services.ExcludedFilesFilterService;
        _runtimeDependencyService = services.RuntimeDependencyService;
        _outputLoggerService = services.OutputLoggerService;
    }

    /// <summary>
    /// UpdateSettings reads _project, _settings and _projectModel, so it runs after the base setup.
    /// SaveProject runs last so that the private-workflow entries added for execution templates are
    /// included in what is saved.
    /// </summary>
    public override async Task<IWorkflowProject> SetupAsync(IWorkflowProjectModel projectModel, ProjectPublishSettings settings)
    {
        await base.SetupAsync(projectModel, settings);

        await UpdateSettings(projectModel, settings);
        SaveProject();

        return _project;
    }

    /// <summary>
    /// Union of the base exclusions, test-case file templates and execution templates that are
    /// private or have no library options.
    /// </summary>
    public override IEnumerable<string> ExcludeFromCompilation => Exclude().Concat(FileTemplates()).Concat(PrivateExecutionTemplates());

    protected override IEnumerable<string> ExcludeInternal()
    {
        return _excludedFilesFilterService.GetExcludedTestRelatedFiles(_projectModel);
    }

    private IEnumerable<string> FileTemplates()
    {
        return _projectModel.GetAllFileInfo<TemplateFileInfo>()
            .Where(t => t.TemplateType == WorkflowDocumentType.TestCase || t.TemplateType == WorkflowDocumentType.CodedTestCase)
            .Select(item => item.FileName);
    }

    /// <summary>
    /// Selects the execution templates that stay out of compilation.
    /// </summary>
    private IEnumerable<string> PrivateExecutionTemplates()
    {
        return _projectModel.GetAllFileInfo<ExecutionTemplateFileInfo>()
            .Where(t =>
            {
                // A name matches case-insensitively, so "Templates\Run.cs" matches
                // "templates\run.cs". When any link of the options chain is null, the result is
                // null and the template is excluded.
                var result = _projectModel.InternalProject?.DesignOptions?.LibraryOptions?.PrivateWorkflows?.Contains(t.FileName, PathComparer.OrdinalIgnoreCase);
                return result ?? true;
            })
            .Select(item => item.FileName);
    }

    /// <summary>
    /// The _projectModel check lets Cleanup run even when setup never assigned a model; temporary
    /// folders are removed in either case.
    /// </summary>
    public override void Cleanup()
    {
        if (_projectModel != null)
        {
            _webServiceFileManager.CleanWebServicesFromRoot(_projectModel.Directory, _projectModel.ReferencedWebServices.Select(rws => rws.ToProjectWebService()).ToList());
            _runtimeDependencyService.CleanDependencyFile(_projectModel.Directory);
        }

        RemoveTemporaryFolders();

        base.Cleanup();
    }

    /// <summary>
    /// Each folder is deleted recursively. A failure is traced and the loop continues, so one
    /// locked folder does not stop the rest from being removed.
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

    /// <summary>
    /// The split comes before the template steps, so the template file groups added later stay in
    /// NugetFileGroups and are never moved into the runtime groups.
    /// </summary>
    private async Task UpdateSettings(IWorkflowProjectModel workflowProject, ProjectPublishSettings projectPublishSettings)
    {
        _settings.HasResourceFiles = await HasResourceFiles();

        if (projectPublishSettings.SplitOutput)
        {
            SplitDesignAndRuntimeFilegroups();
        }

        // Objects go to a fixed content path, while settings are placed under the project's
        // package content folder.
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

        // AllPackages from the project is used only when the settings do not already carry a list.
        if (_settings.AllPackages.IsNullOrEmpty())
        {
            _settings.AllPackages = workflowProject.AllPackages.ToImmutableList();
        }
    }

    private void SplitDesignAndRuntimeFilegroups()
    {
        var libraryGroups = _settings.NugetFileGroups.Where(g => g.Destination.StartsWith("lib", StringComparison.InvariantCultureIgnoreCase)).ToList();
        var libraryGroup = libraryGroups.First();
        var masterLibraryGroups = new List<NugetFileGroup>()
        {
            new NugetFileGroup(libraryGroup.BasePath, libraryGroup.Source, libraryGroup.Destination, libraryGroup.Exclude.Concat(["*.ViewModels.dll"]))
        };

        // Only the first content group is copied to the runtime side, but all content groups stay
        // in the design groups.
        var contentGroups = _settings.NugetFileGroups.Where(g => g.Destination.Contains("content", StringComparison.InvariantCultureIgnoreCase));
        if (contentGroups.Any())
        {
            var studioMdFolderPattern = Path.Combine(".project", "**");
            var contentGroup = contentGroups.First();
            var excludeFiles = contentGroup.Exclude.Concat(["*.xaml*", "project.json", studioMdFolderPattern]);
            masterLibraryGroups.Add(new NugetFileGroup(contentGroup.BasePath, contentGroup.Source, contentGroup.Destination, excludeFiles));
        }

        _settings.NugetFileGroupsRuntime = masterLibraryGroups;

        var viewModelsGroups = new List<NugetFileGroup>()
        {
            new NugetFileGroup(libraryGroup.BasePath, "*.ViewModels.dll", libraryGroup.Destination, libraryGroup.Exclude)
        };

        // Except drops every lib group. The next line adds back lib groups whose source contains
        // "xml", so those files ship in both outputs.
        _settings.NugetFileGroups = _settings.NugetFileGroups.Except(libraryGroups).Concat(viewModelsGroups).ToList();
        _settings.NugetFileGroups.AddRange(libraryGroups.Where(g => g.Source.Contains("xml")));
    }

    /// <summary>
    /// Packs test-case templates that exist on disk and are not private. Each one is copied into a
    /// temporary folder under its relative path, next to a templates.json list. The folder is
    /// packed under .templates\&lt;framework&gt;\&lt;expression language&gt;.
    /// </summary>
    private void AddFileTemplatesToSettings(IWorkflowProjectModel workflowProject)
    {
        var internalProject = workflowProject.InternalProject;

        if (internalProject == null)
        {
            return;
        }

        List<TemplateFileInfo> includedTemplates = [];

        var projects = internalProject?.DesignOptions?.FileInfoCollection?.OfType<TemplateFileInfo>()
            .Where(t => t.TemplateType == WorkflowDocumentType.TestCase || t.TemplateType == WorkflowDocumentType.CodedTestCase) ?? Enumerable.Empty<TemplateFileInfo>();

        foreach (var template in projects)
        {
            if (_fileSystem.File.Exists(Path.Combine(internalProject.ProjectDirectory, template.FileName)) &&
                !(internalProject?.DesignOptions?.LibraryOptions?.PrivateWorkflows?.Contains(template.FileName, PathComparer.OrdinalIgnoreCase) ?? false))
            {
                includedTemplates.Add(template);
                // Templates with a data variation file are still included; the message is logged
                // at Information level.
                if (template is TestCaseTemplateFileInfo testCaseTemplate && !testCaseTemplate.DataVariationFilePath.IsNullOrWhiteSpace())
                {
                    _outputLoggerService.Log(new Studio.Contracts.Logs.LogEventArgs(DateTime.Now, string.Format(strings.LibraryPublish_TestCaseTemplate_WarningMessage, template.FileName), LogLevel.Information));
                }
            }
        }

        if (includedTemplates.Any())
        {
            var tempFolder = _fileSystem.GetTemporaryDirectory();
            _temporaryFolderToRemove.Add(tempFolder);
            foreach (var templateRelativePath in includedTemplates.Select(t => t.FileName))
            {
                var unfilteredFile = _fileSystem.Path.Combine(tempFolder, templateRelativePath);
                var parentPath = _fileSystem.Path.GetDirectoryName(unfilteredFile);
                if (!_fileSystem.Directory.Exists(parentPath))
                {
                    _fileSystem.Directory.CreateDirectory(parentPath);
                }

                // With overwrite set, a file that is listed twice is copied twice rather than
                // causing a failure.
                _fileSystem.File.Copy(templateRelativePath.MakeAbsolute(internalProject.ProjectDirectory), unfilteredFile, overwrite: true);
            }

            var jsonFile = Path.Combine(tempFolder, "templates.json");
            var jsonContent = JsonConvert.SerializeObject(includedTemplates);
            _fileSystem.File.WriteAllText(jsonFile, jsonContent);
            _settings.NugetFileGroups.Add(new NugetFileGroup(tempFolder, "**", $"contentFiles\\any\\any\\.templates\\{internalProject.TargetFramework}\\{internalProject.ExpressionLanguage}", null));
            _settings.AddTag("UiPathStudioFileTemplates");
        }
    }

    /// <summary>
    /// Unlike file templates, only metadata is packed here and no template files are copied. Each
    /// included template is added to _project's private workflows, so it is saved as private by
    /// SaveProject.
    /// </summary>
    private void AddExecutionTemplatesMetadataToSettings(IWorkflowProjectModel workflowProject)
    {
        var internalProject = workflowProject.InternalProject;

        if (internalProject == null)
        {
            return;
        }

        List<ExecutionTemplateFileInfo> includedTemplates = [];

        var projects = internalProject?.DesignOptions?.FileInfoCollection?.OfType<ExecutionTemplateFileInfo>() ?? Enumerable.Empty<ExecutionTemplateFileInfo>();

        foreach (var template in projects)
        {
            if (_fileSystem.File.Exists(Path.Combine(internalProject.ProjectDirectory, template.FileName)) &&
                !(internalProject?.DesignOptions?.LibraryOptions?.PrivateWorkflows?.Contains(template.FileName, PathComparer.OrdinalIgnoreCase) ?? false))
            {
                includedTemplates.Add(template);
                _project.DesignOptions.LibraryOptions.PrivateWorkflows.Add(template.FileName);
            }
        }

        if (includedTemplates.Any())
        {
            var tempFolder = _fileSystem.GetTemporaryDirectory();
            _temporaryFolderToRemove.Add(tempFolder);

            var jsonFile = Path.Combine(tempFolder, "execution_templates_metadata.json");
            // DisplayName removes the ".templates" folder segment from the path, builds
            // namespace.class, then drops everything up to the first dot. Example:
            // "MyLib.Flows.Run" becomes "Flows.Run". With no dot, IndexOf returns -1, ++index
            // gives 0 and the whole name is kept. TypeName uses the unmodified path.
            var metadataFile = includedTemplates.Select(t => new ExecutionTemplatePackageMetadata
            {
                DisplayName = GenerateClassUtils.ComputeNamespace(t.FileName.Replace(".templates" + Path.DirectorySeparatorChar, string.Empty), internalProject.Name, ".") + "." + GenerateClassUtils.ComputeClassName(t.FileName.Replace(".templates" + Path.DirectorySeparatorChar, string.Empty)) is var displayName && displayName.IndexOf('.') is var index ? displayName[++index..] ?? "" : "",
                AssemblyName = internalProject.Name,
                TypeName = GenerateClassUtils.ComputeNamespace(t.FileName, internalProject.Name, ".") + "." + GenerateClassUtils.ComputeClassName(t.FileName),
            });
            var jsonContent = JsonConvert.SerializeObject(metadataFile);
            _fileSystem.File.WriteAllText(jsonFile, jsonContent);
            _settings.NugetFileGroups.Add(new NugetFileGroup(tempFolder, "**", $"contentFiles\\any\\any\\.templates\\{internalProject.TargetFramework}", null));
            _settings.AddTag("UiPathStudioExecutionTemplates");
        }
    }

    /// <summary>
    /// True when at least one workflow source file is not private, and false when there are no
    /// source files. InternalProject, DesignOptions and LibraryOptions are dereferenced directly
    /// and must not be null.
    /// </summary>
    private bool HasActivities(IWorkflowProjectModel workflowProject, ProjectPublishSettings projectPublishSettings)
    {
        var privateWorkflows = workflowProject.InternalProject.DesignOptions.LibraryOptions.PrivateWorkflows;
        return GetSourceFiles(projectPublishSettings)?.Any(@file => !(privateWorkflows?.Contains(@file, PathComparer.OrdinalIgnoreCase) ?? false)) == true;
    }

    /// <summary>
    /// When AllProjectItems is present, only its library items are used, even if none exist; the
    /// package manager is consulted only when AllProjectItems is null. Paths are made relative to
    /// the project directory and kept only if they have a workflow extension.
    /// </summary>
    private IEnumerable<string> GetSourceFiles(ProjectPublishSettings projectPublishSettings)
    {
        var libraryProjectItems = projectPublishSettings.AllProjectItems?.Where(projectItem => projectItem is ILibraryFileProjectItem)
            .Select(projectItem => projectItem.Location)
            .Where(location => !location.IsNullOrEmpty());

        var projectPackageSourceFiles = libraryProjectItems ?? _projectPackageManager.GetSourceFilePaths(_project, null);

        return projectPackageSourceFiles.Select(file => Path.GetRelativePath(_project.ProjectDirectory, file)).Where(f => f.HasWorkflowExtension());
    }

    /// <summary>
    /// Metadata folders, settings, entities, analysis and services are excluded before the lookup.
    /// The result is true if any remaining file is not XAML, a DLL, a workflow satellite,
    /// project.json or bindings_v2.json.
    /// </summary>
    private async Task<bool> HasResourceFiles()
    {
        var excludedFiles = Exclude()
            .Concat(GetSettingsExclude())
            .Concat(GetEntitiesExclude())
            .Concat(GetAnalyzerExclude())
            .Concat(GetWebServicesExclude())
            .Concat(GetMetadatasExclude());

        // Task.Run moves the synchronous resource scan off the calling thread.
        var projectPackageSourceFiles = await Task.Run(() => _projectPackageManager.GetResourceFiles(_project, excludedFiles));
        const string projectFile = "project.json";
        const string packageBindingsFile = "bindings_v2.json";
        // The two names are compared by exact equality, so a path such as "Data\project.json"
        // still counts as a resource.
        return projectPackageSourceFiles.Where(s => !s.EndsWith(".xaml") && !s.EndsWith(".dll") && !WorkflowProjectConstants.IsWorkflowSatellite(s)).Any(s => !(s == projectFile || s == packageBindingsFile));
    }

    /// <summary>
    /// Each helper below yields one backslash-separated glob that covers a whole root folder.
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
