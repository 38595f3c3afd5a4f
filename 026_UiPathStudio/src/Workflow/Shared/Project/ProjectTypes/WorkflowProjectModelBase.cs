/*
 * Wraps an IWorkflowProject data object and adds editing operations for web services, entities
 * stores, entry points, file metadata and packages. Most properties read or write straight through
 * to the project's RuntimeOptions, DesignOptions or DesignData, so changes land in the project
 * data at once. The constructor prepares the background enumerator for the project directory,
 * registers the local assembly reader, builds the root item through an optional factory, drops web
 * services that have no namespace, and only then fills the file info cache. Derived classes decide
 * which items count as tracked, what template data to add, and how a stored relative path maps to
 * a project item and back. Reference changes raise ReferencedPackagesUpdated, and a rename raises
 * ProjectPropertyChanged.
 */
#nullable disable
using System;
using System.Activities;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NuGet.Configuration;
using NuGet.Packaging.Core;
using NuGet.Versioning;
using UiPath.Studio.Activities.Api;
using UiPath.Studio.Activities.Api.Analyzer;
using UiPath.Studio.Analytics;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.ActivitiesGenerator;
using UiPath.Studio.Contracts.Interfaces;
using UiPath.Studio.Contracts.Packaging;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.Contracts.Utils;
using UiPath.Studio.DataBaseServer.Shared;
using UiPath.Studio.App.Desktop.ProjectItems;
using UiPath.Studio.App.Desktop.Utilities;
using UiPath.Studio.App.FileSystem.Interfaces;
using UiPath.Studio.JitAssemblyCompiler;
using UiPath.Studio.Workflow.Shared.Project.Interfaces;
using UiPath.Studio.Workflow.Shared.Project.Templates;
using UiPath.Studio.Workflow.Shared.Utilities;
using UiPath.Studio.Workflow.Shared.Extensions;
using UiPath.NuGet;
using UiPath.Project;
using UiPath.Project.Extensions;
using UiPath.Project.Interfaces;
using UiPath.Project.ProjectData;
using UiPath.Project.ProjectData.Metadata;
using UiPath.Shared;
using UiPath.Shared.Extensions;
using UiPath.WebService.AssemblyGeneration.Web;
using ProjectProfile = UiPath.Project.ProjectData.ProjectProfile;

namespace UiPath.Studio.Workflow.Shared.Project.ProjectTypes;

public abstract class WorkflowProjectModelBase : IWorkflowProjectModelEvents, IWorkflowProjectModel, IProject, IPersistableItem, IEditProjectEntryPoints, IHasFileSystemBackgroundEnumerator
{
    /// <summary>
    /// HasObjects awaits the task this returns; with no subscriber the answer is false, and with
    /// several subscribers only the last delegate's task is awaited.
    /// </summary>
    public event Func<Task<bool>> HasObjectsNeeded;

    public event EventHandler ReferencedPackagesUpdated;

    public event EventHandler ProjectPropertyChanged;

    /// <summary>
    /// Replaced as a whole by SetInstalledPackages; AllPackages hands out this same list, so
    /// callers that keep the reference see later replacements.
    /// </summary>
    protected readonly List<ProjectPackage> _allDependencies = new List<ProjectPackage>();
    protected readonly RootProjectItem _root;
    protected readonly IFileSystem _fileSystem;
    private readonly IWebServiceFileManager _webServiceFileManager;
    private readonly IFileSystemBackgroundEnumerator _fileSystemEnumerator;
    /// <summary>
    /// Mirrors DesignOptions.FileInfoCollection; AddFileInfo and RemoveFileInfo update both so
    /// lookups through GetFileInfo stay in step with the stored collection.
    /// </summary>
    private readonly ProjectFileInfoCache _fileInfoCache;

    /// <summary>
    /// Backing fields passed by ref to the abstract resolve and store hooks, so derived classes can
    /// keep the resolved item here instead of resolving the stored path on every read.
    /// </summary>
    private IProjectItem _main;
    private IProjectItem _exceptionHandlerWorkflow;

    protected WorkflowProjectModelBase(IWorkflowProject project,
        WorkflowProjectModelContext services,
        IEnumerable<string> unmodifiableProjectFiles = null,
        Func<IWorkflowProjectModel, HashSet<string>, IWorkflowProjectItemFactory> itemFactoryFactory = null,
        string factoryId = null)
    {
        _fileSystem = services.FileSystem;
        InternalProject = project;
        _fileSystemEnumerator = services.FileSystemEnumerator;
        // Directory reads InternalProject.ProjectDirectory, so InternalProject must be assigned
        // before this call.
        _fileSystemEnumerator.Setup(Directory);
        _webServiceFileManager = services.WebServiceFileManager;
        FactoryId = factoryId;
        _fileInfoCache = new ProjectFileInfoCache(_fileSystem);

        project.RegisterLocalAssemblyReader(services.GeneratedAssembliesShellService);

        // Replaced with an empty array so GetUnmodifiablePaths can always project over it.
        if (unmodifiableProjectFiles is null)
        {
            unmodifiableProjectFiles = Array.Empty<string>();
        }
        // Relies on InternalProject.FilePath, so the project must already be assigned.
        var unmodifiablePath = GetUnmodifiablePaths(unmodifiableProjectFiles);

        // With no factory, or a factory that returns null, _root stays null.
        _root = itemFactoryFactory?.Invoke(this, unmodifiablePath)?.CreateRootProjectItem();

        // Runs before the file info cache is filled, pruning web services whose namespace is
        // blank.
        ReloadWebServices();

        _fileInfoCache.Init(InternalProject);
    }

    public IWorkflowProject InternalProject { get; }

    /// <summary>
    /// Looks only at direct children of the root and compares the name with ordinal, case-sensitive
    /// equality; null when there is no such folder or the root reports no children.
    /// </summary>
    public IProjectItem ScreenshotsFolder => Root.GetChildren()?.FirstOrDefault(child => child.ProjectItemType == ProjectItemType.Folder && child.Name == ".screenshots");

    public IProjectItem ExceptionHandlerWorkflow
    {
        // The stored value is a path; the derived resolver turns it into an item using the backing
        // field.
        get => GetProjectItemFromProjectData(InternalProject.RuntimeOptions.ExceptionHandlerWorkflow, ref _exceptionHandlerWorkflow);
        set => SetProjectItemFromProjectData(value, x => { InternalProject.RuntimeOptions.ExceptionHandlerWorkflow = x; }, ref _exceptionHandlerWorkflow);
    }

    public bool IsPausable
    {
        get => InternalProject.RuntimeOptions.IsPausable;
        set => InternalProject.RuntimeOptions.IsPausable = value;
    }

    public PipType PipType
    {
        get => InternalProject.RuntimeOptions.PipType;
        set => InternalProject.RuntimeOptions.PipType = value;
    }

    public bool ReadyForPiP
    {
        get => InternalProject.RuntimeOptions.ReadyForPiP;
        set => InternalProject.RuntimeOptions.ReadyForPiP = value;
    }

    public bool StartsInPiP
    {
        get => InternalProject.RuntimeOptions.StartsInPiP;
        set => InternalProject.RuntimeOptions.StartsInPiP = value;
    }

    public bool SeparateRuntimeDependencies
    {
        get => InternalProject.DesignData.SeparateRuntimeDependencies;
        set => InternalProject.DesignData.SeparateRuntimeDependencies = value;
    }

    public bool IncludeSources
    {
        get => InternalProject.DesignData.IncludeSources;
        set => InternalProject.DesignData.IncludeSources = value;
    }

    public ProjectVersion ProjectVersion => InternalProject.ProjectVersion;

    public string ProjectId => InternalProject.ProjectId;

    public IProjectItem Root => _root;

    public virtual IProjectItem DefaultEntryPoint
    {
        get => GetProjectItemFromProjectData(InternalProject.Main, ref _main);
        set => SetProjectItemFromProjectData(value, x => { InternalProject.Main = x; }, ref _main);
    }

    public string Description
    {
        get => InternalProject.Description;
        set => InternalProject.Description = value;
    }

    public string Directory => InternalProject.ProjectDirectory;

    public string LocalDataDirectory => InternalProject.LocalDataDirectory;

    public IProjectSettingsService Settings { get; set; }

    public IGeneratedFilesRegistry GeneratedFilesRegistry { get; set; }

    public IEnumerable<ProjectPackage> AllPackages => _allDependencies;

    public IEnumerable<ProjectPackage> ReferencedPackages => InternalProject.ReferencedPackages;

    /// <summary>
    /// When the project has no list, a fresh empty list is returned each time, so adding to it
    /// stores nothing in the project.
    /// </summary>
    public IEnumerable<ProjectEntitiesStoreData> EntitiesStores => InternalProject.EntitiesStores ?? new List<ProjectEntitiesStoreData>();

    public virtual IEnumerable<string> ReferencedAssemblies => InternalProject.ReferencedAssemblies;

    public virtual IEnumerable<string> LocalAssemblies => GetAssemblies(AssemblySource.Local);

    public ExpressionLanguage ExpressionLanguage => InternalProject.ExpressionLanguage;

    public bool IsAttended
    {
        get => InternalProject.RuntimeOptions.IsAttended;
        set => InternalProject.RuntimeOptions.IsAttended = value;
    }

    public bool SupportsPersistence
    {
        get => InternalProject.RuntimeOptions.SupportsPersistence;
        set => InternalProject.RuntimeOptions.SupportsPersistence = value;
    }


    /// <summary>
    /// Each enumeration loads every service again through the file manager from the project
    /// directory; empty when the project has no web service list.
    /// </summary>
    public IEnumerable<IWebServiceReference> ReferencedWebServices => InternalProject.WebServices?.Select(webServiceData =>
                    _webServiceFileManager.LoadProjectService(webServiceData, Directory))
                .Select(webService => webService.ToIWebServiceReference()) ??
            Array.Empty<IWebServiceReference>();

    public RuntimeBehavior DefaultPackageRuntimeBehavior { get; internal set; }

    public string DisplayName => InternalProject.Name;

    public string FilePath
    {
        get => InternalProject.FilePath;
        set => InternalProject.FilePath = value;
    }

    public string FactoryId { get; set; }
    public string FactoryTag { get; set; }

    public OutputType OutputType => InternalProject.DesignOptions.OutputType;

    public RuntimeOptions RuntimeOptions => InternalProject.RuntimeOptions;

    public DesignOptions DesignOptions => InternalProject.DesignOptions;

    public ProjectProfile ProjectProfile => InternalProject.DesignOptions.ProjectProfile;
    
    public virtual HashSet<string> IgnoredFiles { get; }

    public string TriggersFolderPath => Directory;

    public bool IsTemplate => InternalProject.IsTemplate;

    public TemplateProjectData TemplateProjectData => InternalProject.TemplateProjectData;

    public PublishData PublishData => InternalProject.PublishData;

    public TargetFramework TargetFramework => InternalProject.TargetFramework;

    public string AutomationHubIdeaUrl
    {
        get => InternalProject.AutomationHubIdeaUrl;
        set => InternalProject.AutomationHubIdeaUrl = value;
    }
    
    public IFileSystemBackgroundEnumerator BackgroundEnumerator => _fileSystemEnumerator;

    public string DesignDataFilePath => InternalProject.DesignData.FilePath;

    public IReadOnlyCollection<ProjectTag> Tags => InternalProject.DesignData.Tags;

    /// <summary>
    /// Accepts any format Guid.TryParse understands, for example 32 hex digits with or without
    /// hyphens; null or malformed input throws ArgumentException and leaves the ID unchanged.
    /// </summary>
    public void SetProjectId(string guid)
    {
        if (!Guid.TryParse(guid, out var parsedGuid))
        {
            throw new ArgumentException("Invalid project ID format.", nameof(guid));
        }
        InternalProject.SetProjectId(parsedGuid);
    }

    public async Task<bool> HasObjects() => await (HasObjectsNeeded?.Invoke() ?? Task.FromResult(false));
    
    public void AddWebService(IWebServiceReference service) => InternalProject.AddWebService(_webServiceFileManager, service?.ToProjectWebService());

    /// <summary>
    /// Returns null for a blank name or when no stored service has that namespace; the match is
    /// case-sensitive and null entries are skipped.
    /// </summary>
    public IWebServiceReference RemoveWebService(string name)
    {
        if (string.IsNullOrWhiteSpace(name))
        {
            return null;
        }

        var webServiceData = InternalProject.WebServices?.FirstOrDefault(w => w?.Namespace == name);

        if (webServiceData is null)
        {
            return null;
        }

        var webService = _webServiceFileManager.LoadProjectService(webServiceData, Directory).ToIWebServiceReference();

        // because we modify the _webServices list we need to call the method after ProjectWebService is already loaded 
        InternalProject.WebServices.Remove(webServiceData);

        return webService;
    }
    
    /// <summary>
    /// Removing by ServiceDocument first keeps at most one store per document, so adding a store
    /// for an existing document replaces it; nothing is added when the project has no list.
    /// </summary>
    public void AddEntitiesStore(ProjectEntitiesStoreData store)
    {
        if (store is null)
        {
            return;
        }

        RemoveEntitiesStore(store.ServiceDocument);
        InternalProject.EntitiesStores?.Add(store);
    }

    /// <summary>
    /// Only the first store with that ServiceDocument is removed, and it is returned; null when
    /// nothing matches.
    /// </summary>
    public IEntitiesStore RemoveEntitiesStore(string serviceDocument)
    {
        var entitiesStore = InternalProject.EntitiesStores?.FirstOrDefault(s => s.ServiceDocument == serviceDocument);

        if (entitiesStore != null)
        {
            InternalProject.EntitiesStores.Remove(entitiesStore);
        }

        return entitiesStore;
    }

    /// <summary>
    /// Compares UniqueReference with the stored service of the same namespace; when none is stored,
    /// the left side is null, so the result is true only if the given UniqueReference is also null.
    /// </summary>
    public bool CheckUniqueReference(IWebServiceReference webService)
    {
        if (webService is null)
        {
            return false;
        }

        var service = InternalProject.WebServices?.FirstOrDefault(w => w?.Namespace == webService.Namespace);
        return service?.UniqueReference == webService.UniqueReference;
    }

    public IReadOnlyCollection<string> GetAssemblies(AssemblySource sources) => InternalProject.GetAssemblies(sources);

    /// <summary>
    /// Iterates a copy made by ToList so that removing entries does not break the enumeration; null
    /// entries are kept and only blank-namespace entries are removed.
    /// </summary>
    public void ReloadWebServices()
    {
        if (InternalProject.WebServices is null)
        {
            return;
        }

        foreach (var webService in InternalProject.WebServices.ToList())
        {
            if (webService is not null && string.IsNullOrWhiteSpace(webService.Namespace))
            {
                InternalProject.WebServices.Remove(webService);
            }
        }
    }

    public IProjectTemplate ConvertToTemplate() => AddCustomTemplateData(new CustomProjectTemplate(InternalProject));

    /// <summary>
    /// Items without a location are never tracked; files and folders go to the virtual hooks, which
    /// return false unless a derived class overrides them.
    /// </summary>
    public bool IsItemPathTracked(IProjectItem item)
    {
        if (item.Location is null)
        {
            return false;
        }

        if (item.ProjectItemType == ProjectItemType.File)
        {
            return IsFileTracked(item);
        }

        return item.ProjectItemType == ProjectItemType.Folder && IsFolderTracked(item);
    }

    protected virtual bool IsFileTracked(IProjectItem file) => false;

    protected virtual bool IsFolderTracked(IProjectItem folder) => false;

    /// <summary>
    /// Clears the cached item so the next read of ExceptionHandlerWorkflow resolves the new path;
    /// the location is made relative to the root and alternate separators become the platform
    /// separator, '/' becoming '\' on Windows. A null location stores null.
    /// </summary>
    public void SetExceptionHandler(string location)
    {
        _exceptionHandlerWorkflow = null;
        var newEhWf = location?.GetPathRelativeTo(_root?.Location)?.Replace(_fileSystem.Path.AltDirectorySeparatorChar,
            _fileSystem.Path.DirectorySeparatorChar);
        InternalProject.RuntimeOptions.ExceptionHandlerWorkflow = newEhWf;
    }

    /// <summary>
    /// The framework is set before the references so that the ReferencedPackagesUpdated handlers
    /// raised by SetReferences see the new framework.
    /// </summary>
    public void SetTargetFramework(TargetFramework targetFramework, IEnumerable<ProjectPackage> references)
    {
        InternalProject.TargetFramework = targetFramework;
        SetReferences(references);
    }

    /// <summary>
    /// Writes the referenced packages and the dependencies converted with ToPackage, then notifies
    /// listeners; for null input, null is passed to both setters because the null-conditional chain
    /// short-circuits.
    /// </summary>
    public void SetReferences(IEnumerable<ProjectPackage> referenceInfo)
    {
        InternalProject.SetReferencedPackages(referenceInfo);
        InternalProject.SetDependencies(referenceInfo?.Select(pp => pp.ToPackage()).ToList());
        ReferencedPackagesUpdated?.SafeInvoke(this);
    }

    /// <summary>
    /// Updates the project data name first, then the root item, and raises the change event last,
    /// so handlers see both names updated.
    /// </summary>
    public void Rename(string newName)
    {
        InternalProject.Name = newName;
        Root.Rename(newName);
        ProjectPropertyChanged?.SafeInvoke(this);
    }

    /// <summary>
    /// Returns null for a blank path or when an entry point with the same relative path already
    /// exists, compared case-insensitively. For example, adding a path whose relative form is
    /// "main.xaml" while "Main.xaml" is stored returns null. An empty id is replaced with a new
    /// GUID.
    /// </summary>
    public EntryPoint AddEntryPoint(string filePath, Guid id)
    {
        if (string.IsNullOrWhiteSpace(filePath))
        {
            return null;
        }

        var relativeFilePath = filePath.GetPathRelativeTo(InternalProject.ProjectDirectory);
        var any = InternalProject.EntryPoints.Any(ep => ep.FilePath.Equals(relativeFilePath, StringComparison.InvariantCultureIgnoreCase));
        if (any)
        {
            return null;
        }

        if (id == Guid.Empty)
        {
            id = Guid.NewGuid();
        }

        var newEntryPoint = new EntryPoint
        {
            FilePath = relativeFilePath,
            UniqueId = id
        };

        InternalProject.EntryPoints.Add(newEntryPoint);
        return newEntryPoint;
    }

    /// <summary>
    /// Removes and returns only the first case-insensitive match of the relative path; null when
    /// the path is blank or nothing matches.
    /// </summary>
    public EntryPoint RemoveEntryPoint(string filePath)
    {
        if (string.IsNullOrWhiteSpace(filePath))
        {
            return null;
        }

        string relativeFilePath = filePath.GetPathRelativeTo(InternalProject.ProjectDirectory);
        var existingEntryPoint = InternalProject.EntryPoints.FirstOrDefault(ep =>
            ep.FilePath.Equals(relativeFilePath, StringComparison.InvariantCultureIgnoreCase));

        if (existingEntryPoint is not null)
        {
            InternalProject.EntryPoints.Remove(existingEntryPoint);
        }

        return existingEntryPoint;
    }

    /// <summary>
    /// Matches a stored entry against either the relative form or the path exactly as given, so
    /// entries stored in either form are found; nothing is changed.
    /// </summary>
    public EntryPoint GetEntryPoint(string filePath)
    {
        if (string.IsNullOrWhiteSpace(filePath))
        {
            return null;
        }

        var relativeFilePath = filePath.GetPathRelativeTo(InternalProject.ProjectDirectory);
        return InternalProject.EntryPoints
            .FirstOrDefault(ep => ep.FilePath.IsPathEqual(relativeFilePath) || ep.FilePath.IsPathEqual(filePath));
    }

    public ProjectFileInfo GetFileInfo(string projectItemPath)
    {
        return _fileInfoCache.GetFileInfo(projectItemPath);
    }

    /// <summary>
    /// Null input is ignored; otherwise the item goes into the stored collection and the cache
    /// together.
    /// </summary>
    public void AddFileInfo(ProjectFileInfo fileInfo)
    {
        if (fileInfo is null)
        {
            return;
        }

        InternalProject.DesignOptions.FileInfoCollection.Add(fileInfo);
        _fileInfoCache.AddFile(fileInfo);
    }

    public void RemoveFileInfo(ProjectFileInfo fileInfo)
    {
        if (fileInfo is null)
        {
            return;
        }
        
        InternalProject.DesignOptions.FileInfoCollection.Remove(fileInfo);
        _fileInfoCache.RemoveFile(fileInfo);
    }

    /// <summary>
    /// Filters the stored collection by runtime type; empty rather than null when DesignOptions or
    /// its collection is missing.
    /// </summary>
    public IEnumerable<T> GetAllFileInfo<T>() where T : ProjectFileInfo =>
        (InternalProject.DesignOptions?.FileInfoCollection is { } files 
            ? files.OfType<T>()
            : null) ?? Enumerable.Empty<T>();

    public IReadOnlyCollection<string> GetAllWorkflowFiles(Func<IProjectItem, bool> filter = null) =>
        WorkflowProjectExtensions.GetAllWorkflowFiles(this, filter);

    public IReadOnlyCollection<IWorkflowFileProjectItem> GetAllWorkflowFileItems(Func<IProjectItem, bool> filter = null) =>
        WorkflowProjectExtensions.GetAllWorkflowFileItems(this, filter);

    /// <summary>
    /// Depth-first walk that enumerates a snapshot of each folder's children, because deleting
    /// changes the child list. Folders are descended before the file check, and a match is by path
    /// equality of Location. Each deleted item is recorded and counted on the tracker. Cancellation
    /// is checked after each subfolder and each deletion, and the walk returns at once, leaving
    /// later items in place.
    /// </summary>
    public void RemoveWorkflowFilesRecursively(IProjectItem root,
        IReadOnlyCollection<IProjectItem> workflowFilesToRemove, HashSet<IProjectItem> removedWorkflows,
        CancellationToken cancellationToken, ProgressTracker progressTracker = null)
    {
        foreach (var item in root.GetChildren().ToList())
        {
            if (item is IWorkflowFolderProjectItem)
            {
                RemoveWorkflowFilesRecursively(item, workflowFilesToRemove, removedWorkflows, cancellationToken, progressTracker);
                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }
            }

            if (item is IWorkflowFileProjectItem { } workflowFile &&
                workflowFilesToRemove.Any(w => w.Location.IsPathEqual(workflowFile.Location)))
            {
                ((root as IFolderProjectItem))?.Delete(item);
                (root as RootProjectItem)?.Delete(item);
                removedWorkflows.Add(item);

                progressTracker?.IncrementDoneItems();
                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Each entry is combined with the directory of the project file, so "project.json" with
    /// FilePath "C:\P\project.json" becomes "C:\P\project.json"; the set compares paths with
    /// OrdinalIgnoreCase.
    /// </summary>
    private HashSet<string> GetUnmodifiablePaths(IEnumerable<string> unmodifiableProjectFiles)
    {
        var rootPath = _fileSystem.Path.GetDirectoryName(InternalProject.FilePath);
        return new HashSet<string>(unmodifiableProjectFiles.Select(s => _fileSystem.Path.Combine(rootPath, s)), StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Copies id and version from the wrapped package and keeps the on-disk FullPath alongside
    /// them.
    /// </summary>
    protected static ProjectPackage ToProjectPackage(ExtendedPackage justPackageWithPath)
    {
        return new ProjectPackage(justPackageWithPath.Package.Id, justPackageWithPath.Package.Version)
        {
            FullPath = justPackageWithPath.FullPath
        };
    }

    /// <summary>
    /// Clears and refills the list in place without raising any event, unlike SetReferences.
    /// </summary>
    public void SetInstalledPackages(IEnumerable<ProjectPackage> allPackages)
    {
        _allDependencies.Clear();
        _allDependencies.AddRange(allPackages);
    }

    public void SetTags(IEnumerable<ProjectTag> tags)
    {
        InternalProject.DesignData.SetTags(tags);
    }

    /// <summary>
    /// Returns the enum member name of the output type as text.
    /// </summary>
    public string GetProjectOutputType() => InternalProject.DesignOptions.OutputType.ToString();

    protected abstract IProjectTemplate AddCustomTemplateData(CustomProjectTemplate template);

    /// <summary>
    /// Derived classes turn the stored relative path into a project item and may store it in the
    /// backing field passed by ref.
    /// </summary>
    protected abstract IProjectItem GetProjectItemFromProjectData(string projectDataField, ref IProjectItem backingField);

    /// <summary>
    /// Derived classes receive the new item, a callback that writes the path into the project data,
    /// and the backing field to update.
    /// </summary>
    protected abstract void SetProjectItemFromProjectData(IProjectItem value, Action<string> setProjectDataField, ref IProjectItem backingField);
}
