/*
 * Wraps an IWorkflowProject's data as an editable workflow project model, with most properties
 * reading and writing straight through to the project's RuntimeOptions, DesignOptions and
 * DesignData. The constructor wires the injected file system, background enumerator and web
 * service manager, builds the root item through an optional factory, and fills a file-info cache
 * last. Entry points, web services, entities stores and file infos live in the project data's own
 * collections, and file infos are also mirrored in the cache. Subclasses decide how the stored
 * main and exception-handler paths map to items, which files and folders count as tracked, and
 * what extra template data to add.
 */
using System.IO.Abstractions;
using UiPath.Project;
using UiPath.Project.Interfaces;
using UiPath.Project.ProjectData;
using UiPath.Project.ProjectData.Metadata;
using UiPath.Shared;
using UiPath.Shared.Extensions;
using UiPath.Studio.App.Desktop.ProjectItems;
using UiPath.Studio.App.Desktop.Utilities;
using UiPath.Studio.App.FileSystem.Interfaces;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.ActivitiesGenerator;
using UiPath.Studio.Contracts.Extensions;
using UiPath.Studio.Contracts.Packaging;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.Contracts.Utils;
using UiPath.Studio.Plugin.Workflow.Shared.ActivitiesGenerator;
using UiPath.Studio.Plugin.Workflow.Shared.Extensions;
using UiPath.Studio.Plugin.Workflow.Shared.Project.Interfaces;
using UiPath.Studio.Plugin.Workflow.Shared.Project.Templates;
using UiPath.Studio.Shared;
using UiPath.Studio.Shared.Extensions;
using UiPath.Studio.Workflow.Shared.Project;
using UiPath.Studio.Workflow.Shared.Project.Interfaces;
using PackageReference = UiPath.NuGet.PackageReference;

namespace UiPath.Studio.Plugin.Workflow.Shared.Project.ProjectTypes
{
    public abstract class WorkflowProjectModelBase : IWorkflowProjectModel, IHasFileSystemBackgroundEnumerator
    {
        /// <summary>
        /// Filled only by SetInstalledPackages and exposed through AllPackages; it is separate from
        /// the project data's referenced packages.
        /// </summary>
        protected readonly List<ProjectPackage> _allDependencies = new List<ProjectPackage>();
        protected readonly RootProjectItem _root;
        protected readonly IFileSystem _fileSystem;
        private readonly IWebServiceFileManager _webServiceFileManager;
        private readonly IFileSystemBackgroundEnumerator _fileSystemEnumerator;
        private readonly ProjectFileInfoCache _fileInfoCache;
        /// <summary>
        /// Cached items for the main and exception-handler paths; only the abstract get and set
        /// hooks and SetExceptionHandler touch them.
        /// </summary>
        private IProjectItem _main;
        private IProjectItem _exceptionHandlerWorkflow;

        /// <summary>
        /// Unmodifiable files are given relative to the folder of the project file. Without an item
        /// factory, or when it returns null, _root stays null.
        /// </summary>
        protected WorkflowProjectModelBase(IWorkflowProject project, WorkflowProjectModelContext services, IEnumerable<string> unmodifiableProjectFiles = null, Func<IWorkflowProjectModel, HashSet<string>, IWorkflowProjectItemFactory> itemFactoryFactory = null, string factoryId = null)
        {
            _fileSystem = services.FileSystem;
            // Must be assigned before the enumerator setup below, because Directory reads
            // InternalProject.ProjectDirectory.
            InternalProject = project;
            _fileSystemEnumerator = services.FileSystemEnumerator;
            _fileSystemEnumerator.Setup(Directory);
            _webServiceFileManager = services.WebServiceFileManager;
            FactoryId = factoryId;
            _fileInfoCache = new ProjectFileInfoCache(_fileSystem);

            project.RegisterLocalAssemblyReader(services.GeneratedAssembliesShellService);

            // A null list becomes empty, so the unmodifiable set is empty rather than a null
            // argument.
            unmodifiableProjectFiles ??= Array.Empty<string>();
            var unmodifiablePaths = GetUnmodifiablePaths(unmodifiableProjectFiles);

            // The factory receives this model and the absolute, case-insensitive set of
            // unmodifiable paths.
            _root = itemFactoryFactory?.Invoke(this, unmodifiablePaths)?.CreateRootProjectItem();

            // Entries with a blank namespace are dropped before the file-info cache is initialised
            // from the project.
            ReloadWebServices();
            _fileInfoCache.Init(InternalProject);
        }

        public IWorkflowProject InternalProject { get; }

        public IProjectItem ExceptionHandlerWorkflow
        {
            // The subclass resolves the stored relative path, using the backing field passed by
            // ref to reuse or refresh the cached item.
            get => GetProjectItemFromProjectData(InternalProject.RuntimeOptions.ExceptionHandlerWorkflow, ref _exceptionHandlerWorkflow);
            set => SetProjectItemFromProjectData(value, x => InternalProject.RuntimeOptions.ExceptionHandlerWorkflow = x, ref _exceptionHandlerWorkflow);
        }
        
        public bool IsPausable
        {
            get => InternalProject.RuntimeOptions.IsPausable;
            set => InternalProject.RuntimeOptions.IsPausable = value;
        }
        
        public PipType PipType
        {
            get => InternalProject.RuntimeOptions.PipType;
            set => InternalProject.RuntimeOptions.PipType =  value;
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

        /// <summary>
        /// Virtual so that subclasses can resolve the main entry point differently; by default it
        /// uses the stored Main path and the _main cache.
        /// </summary>
        public virtual IProjectItem DefaultEntryPoint
        {
            get => GetProjectItemFromProjectData(InternalProject.Main, ref _main);
            set => SetProjectItemFromProjectData(value, x => InternalProject.Main = x, ref _main);
        }

        public string Description
        {
            get => InternalProject.Description;
            set => InternalProject.Description = value;
        }

        public string Directory => InternalProject.ProjectDirectory;

        public string LocalDataDirectory => InternalProject.LocalDataDirectory;

        public IProjectSettingsService Settings { get; set; }

        public IEnumerable<ProjectPackage> AllPackages => _allDependencies;

        public IEnumerable<ProjectPackage> ReferencedPackages => InternalProject.ReferencedPackages;

        /// <summary>
        /// A null store list reads as empty, and AddEntitiesStore then adds nothing: the project
        /// exposes the list without a setter.
        /// </summary>
        public IEnumerable<ProjectEntitiesStoreData> EntitiesStores => InternalProject.EntitiesStores ?? [];

        public virtual IEnumerable<string> ReferencedAssemblies => InternalProject.ReferencedAssemblies;

        public virtual IEnumerable<string> LocalAssemblies => GetAssemblies(AssemblySource.DesignTime);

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
        /// The Select is deferred, so each enumeration loads every stored service again through the
        /// web service manager. A null WebServices list yields an empty array.
        /// </summary>
        public IEnumerable<IWebServiceReference> ReferencedWebServices
        {
            get
            {
                var result = InternalProject.WebServices?.Select(webServiceData => _webServiceFileManager.LoadProjectService(webServiceData, Directory))
                    .Select(webService => webService.ToIWebServiceReference());
                return result ?? Array.Empty<IWebServiceReference>();
            }
        }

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

        /// <summary>
        /// There is no initializer, so this stays null unless a subclass overrides it.
        /// </summary>
        public virtual HashSet<string> IgnoredFiles { get; }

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
        /// With no subscriber the result is false. With several subscribers, the multicast delegate
        /// returns the last handler's task.
        /// </summary>
        public async Task<bool> HasObjects()
        {
            return await (HasObjectsNeeded?.Invoke() ?? Task.FromResult(false));
        }

        public void AddWebService(IWebServiceReference service)
        {
            InternalProject.AddWebService(_webServiceFileManager, service?.ToProjectWebService());
        }

        /// <summary>
        /// Matches on exact Namespace equality and removes only the first match. The reference is
        /// loaded before removal so the caller still gets its details; a blank name or no match
        /// returns null.
        /// </summary>
        public IWebServiceReference RemoveWebService(string name)
        {
            if (string.IsNullOrWhiteSpace(name)) return null;
            var webServiceData = InternalProject.WebServices?.FirstOrDefault(w => w?.Namespace == name);
            if (webServiceData == null) return null;
            var webService = _webServiceFileManager.LoadProjectService(webServiceData, Directory).ToIWebServiceReference();
            InternalProject.WebServices.Remove(webServiceData);
            return webService;
        }
        
        /// <summary>
        /// Removing any store with the same ServiceDocument first keeps at most one store per
        /// document.
        /// </summary>
        public void AddEntitiesStore(ProjectEntitiesStoreData store)
        {
            if (store is null)
                return;

            RemoveEntitiesStore(store.ServiceDocument);
            InternalProject.EntitiesStores?.Add(store);
        }
        
        /// <summary>
        /// Returns the removed store, or null when none matches; only the first match is removed.
        /// </summary>
        public IEntitiesStore RemoveEntitiesStore(string serviceDocument)
        {
            var searchedStore = InternalProject.EntitiesStores?.FirstOrDefault(s => s.ServiceDocument == serviceDocument);
            if (searchedStore != null) InternalProject.EntitiesStores.Remove(searchedStore);

            return searchedStore;
        }

        /// <summary>
        /// True only when a stored service with the same namespace has an equal UniqueReference.
        /// With no match the left side is null, so the result is true only if the reference's own
        /// value is null as well.
        /// </summary>
        public bool CheckUniqueReference(IWebServiceReference webService)
        {
            if (webService == null) return false;

            var webServiceData = InternalProject.WebServices?.FirstOrDefault(w => w?.Namespace == webService.Namespace);
            return webServiceData?.UniqueReference == webService.UniqueReference;
        }

        public IReadOnlyCollection<string> GetAssemblies(AssemblySource sources)
        {
            return InternalProject.GetAssemblies(sources);
        }
        
        /// <summary>
        /// Iterates a ToList snapshot, so removing from WebServices during the loop is allowed;
        /// null entries are kept.
        /// </summary>
        public void ReloadWebServices()
        {
            if (InternalProject.WebServices == null)
                return;
            
            foreach (var ws in InternalProject.WebServices.ToList())
                if (ws != null && string.IsNullOrWhiteSpace(ws.Namespace))
                    InternalProject.WebServices.Remove(ws);
        }

        /// <summary>
        /// When an option block is null, each field falls back to the default written next to it,
        /// for example Process output, Development profile and pausable. The subclass then
        /// completes the template through AddCustomTemplateData.
        /// </summary>
        public IProjectTemplate ConvertToTemplate()
        {
            var customProjectTemplate = new CustomProjectTemplate
            {
                TemplateName = DisplayName,
                DefaultName = DisplayName.StripWhitespaces(),
                ProjectDescription = Description,
                PredefinedDependencies = ReferencedPackages.ToArray(),
                Destination = LocalDataDirectory,
                IsBlank = false,
                MainFile = InternalProject.Main,
                EntryPoints = InternalProject.EntryPoints?.ToList(),
                EntitiesStores = InternalProject.EntitiesStores?.ToList(),
                ExceptionHandlerWorkflow = InternalProject.RuntimeOptions?.ExceptionHandlerWorkflow,
                DisplayPriority = TemplateDisplayPriority.Normal,
                OutputType = InternalProject.DesignOptions?.OutputType ?? OutputType.Process,
                ProjectProfile = InternalProject.DesignOptions?.ProjectProfile ?? ProjectProfile.Development,
                SourceFolderName = Directory,
                ExpressionLanguage = InternalProject.ExpressionLanguage,
                TargetFramework = InternalProject.TargetFramework,
                SupportsPersistence = InternalProject.RuntimeOptions?.SupportsPersistence ?? false,
                AutoDispose = InternalProject.RuntimeOptions?.AutoDispose ?? false,
                RequiresUserInteraction = InternalProject.RuntimeOptions?.RequiresUserInteraction ?? true,
                ReadyForPiP = InternalProject.RuntimeOptions?.ReadyForPiP ?? false,
                StartsInPiP = InternalProject.RuntimeOptions?.StartsInPiP ?? false,
                IsPausable = InternalProject.RuntimeOptions?.IsPausable ?? true,
                IsAttended = InternalProject.RuntimeOptions?.IsAttended ?? false,
                FileInfoCollection = InternalProject.DesignOptions?.FileInfoCollection,
                SeparateRuntimeDependencies = InternalProject.DesignData?.SeparateRuntimeDependencies ?? true,
                IncludeSources = InternalProject.DesignData?.IncludeSources ?? true,
                PackageIconUrl = InternalProject.PublishData?.IconUrl
            };

            return AddCustomTemplateData(customProjectTemplate);
        }
        
		/// <summary>
		/// An item without a Location, or one of any type other than file or folder, is never
		/// tracked; files and folders are handed to the virtual hooks.
		/// </summary>
		public bool IsItemPathTracked(IProjectItem item)
		{
			if (item.Location is null)
				return false;

			if (item.ProjectItemType == ProjectItemType.File)
				return IsFileTracked(item);
			
			if (item.ProjectItemType == ProjectItemType.Folder)
				return IsFolderTracked(item);

			return false;
		}

        /// <summary>
        /// The base model tracks no files or folders; subclasses override these hooks to opt in.
        /// </summary>
        protected virtual bool IsFileTracked(IProjectItem file)
        {
            return false;
        }

        protected virtual bool IsFolderTracked(IProjectItem folder)
        {
            return false;
        }

        /// <summary>
        /// Clears the cached item so the next getter call resolves it again. The path is made
        /// relative to the root and alternate separators are swapped for the primary one, so on
        /// Windows "Flows/Handler.xaml" is stored as "Flows\Handler.xaml". A null location stores
        /// null.
        /// </summary>
        public void SetExceptionHandler(string location)
        {
            _exceptionHandlerWorkflow = null;
            var entryPath = location?.GetPathRelativeTo(_root?.Location);
            InternalProject.RuntimeOptions.ExceptionHandlerWorkflow = entryPath?.Replace(_fileSystem.Path.AltDirectorySeparatorChar, _fileSystem.Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// The framework is set before the references, so the reference update and its event see
        /// the new framework.
        /// </summary>
        public void SetTargetFramework(TargetFramework targetFramework, IEnumerable<ProjectPackage> references)
        {
            InternalProject.TargetFramework = targetFramework;
            SetReferences(references);
        }

        /// <summary>
        /// The same list is stored both as referenced packages and, converted, as dependencies. A
        /// null list passes null to both, because the ?. skips the whole Select/ToList chain.
        /// Listeners are told afterwards through ReferencedPackagesUpdated.
        /// </summary>
        public void SetReferences(IEnumerable<ProjectPackage> referenceInfo)
        {
            InternalProject.SetReferencedPackages(referenceInfo);
            InternalProject.SetDependencies(referenceInfo?.Select(pp => pp.ToPackage()).ToList());
            ReferencedPackagesUpdated?.SafeInvoke(this);
        }

        /// <summary>
        /// Renames the project data, then the root item, then raises ProjectPropertyChanged.
        /// </summary>
        public void Rename(string newName)
        {
            InternalProject.Name = newName;

            Root.Rename(newName);
            
            ProjectPropertyChanged?.SafeInvoke(this);
        }

        /// <summary>
        /// Stores the path relative to the project directory. A blank path, or a path that already
        /// exists under a case-insensitive comparison, returns null and adds nothing. Guid.Empty is
        /// replaced with a new id.
        /// </summary>
        public EntryPoint AddEntryPoint(string filePath, Guid id)
        {
            if (string.IsNullOrWhiteSpace(filePath))
                return null;

            var relativeFilePath = filePath.GetPathRelativeTo(InternalProject.ProjectDirectory);
            if (InternalProject.EntryPoints.Any(ep => ep.FilePath.Equals(relativeFilePath, StringComparison.InvariantCultureIgnoreCase)))
                return null;

            if (id == Guid.Empty)
                id = Guid.NewGuid();

            var entryPoint = new EntryPoint
            {
                FilePath = relativeFilePath,
                UniqueId = id
            };

            InternalProject.EntryPoints.Add(entryPoint);
            
            return entryPoint;
        }

        /// <summary>
        /// Uses the same relative, case-insensitive match as AddEntryPoint; returns the removed
        /// entry or null.
        /// </summary>
        public EntryPoint RemoveEntryPoint(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
                return null;

            var relativeFilePath = filePath.GetPathRelativeTo(InternalProject.ProjectDirectory);
            var entryPoint = InternalProject.EntryPoints.FirstOrDefault(ep => ep.FilePath.Equals(relativeFilePath, StringComparison.InvariantCultureIgnoreCase));
            if (entryPoint != null)
                InternalProject.EntryPoints.Remove(entryPoint);
            return entryPoint;
        }

        public EntryPoint GetEntryPoint(string filePath)
        {
            // Like Add and Remove, this makes the path relative to the project directory; a path
            // that is already relative also matches as it is.
            if (string.IsNullOrWhiteSpace(filePath))
                return null;

            var relativeFilePath = filePath.GetPathRelativeTo(InternalProject.ProjectDirectory);
            return InternalProject.EntryPoints?.FirstOrDefault(ep => ep.FilePath.IsPathEqual(relativeFilePath) || ep.FilePath.IsPathEqual(filePath));
        }
        
        /// <summary>
        /// Reads from the cache that AddFileInfo and RemoveFileInfo keep in step with the project's
        /// FileInfoCollection.
        /// </summary>
        public ProjectFileInfo GetFileInfo(string projectItemPath)
        {
            return _fileInfoCache.GetFileInfo(projectItemPath);
        }

        /// <summary>
        /// The project collection and the cache are updated together, so GetFileInfo and
        /// GetAllFileInfo agree.
        /// </summary>
        public void AddFileInfo(ProjectFileInfo fileInfo)
        {
            if (fileInfo == null)
                return;
            
            InternalProject.DesignOptions.FileInfoCollection.Add(fileInfo);
            _fileInfoCache.AddFile(fileInfo);
        }

        public void RemoveFileInfo(ProjectFileInfo fileInfo)
        {
            if (fileInfo == null)
                return;

            InternalProject.DesignOptions.FileInfoCollection.Remove(fileInfo);
            _fileInfoCache.RemoveFile(fileInfo);

        }

        /// <summary>
        /// Reads the project collection rather than the cache and keeps only entries of type T; it
        /// returns empty when the options or the collection are null.
        /// </summary>
        public IEnumerable<T> GetAllFileInfo<T>() where T : ProjectFileInfo
        {
            return InternalProject.DesignOptions?.FileInfoCollection?.OfType<T>() ?? Enumerable.Empty<T>();
        }
        
        public IReadOnlyCollection<string> GetAllWorkflowFiles(Func<IProjectItem, bool> filter = null)
        {
            return WorkflowProjectExtensions.GetAllWorkflowFiles(this, filter);
        }
        
        public IReadOnlyCollection<IWorkflowFileProjectItem> GetAllWorkflowFileItems(Func<IProjectItem, bool> filter = null)
        {
            return WorkflowProjectExtensions.GetAllWorkflowFileItems(this, filter);
        }
        
        /// <summary>
        /// Depth-first walk over a ToList snapshot of the children, since deleting a child changes
        /// the live list. Subfolders are handled before the current level. A file is removed when
        /// its Location path-equals one of workflowFilesToRemove; it is deleted through whichever
        /// parent type the root is, recorded in removedWorkflows, and counted on the tracker.
        /// </summary>
        public void RemoveWorkflowFilesRecursively(IProjectItem root, IReadOnlyCollection<IProjectItem> workflowFilesToRemove, HashSet<IProjectItem> removedWorkflows, CancellationToken cancellationToken, ProgressTracker progressTracker = null)
        {
            foreach (var rootChild in root.GetChildren().ToList())
            {
                if (rootChild is IWorkflowFolderProjectItem)
                {
                    RemoveWorkflowFilesRecursively(rootChild, workflowFilesToRemove, removedWorkflows, cancellationToken, progressTracker);
                    if (cancellationToken.IsCancellationRequested)
                        return;
                }

                if (rootChild is IWorkflowFileProjectItem workflowFile && workflowFilesToRemove.Any(w => w.Location.IsPathEqual(workflowFile.Location)))
                {
                    (root as IFolderProjectItem)?.Delete(rootChild);
                    (root as RootProjectItem)?.Delete(rootChild);
                    removedWorkflows.Add(rootChild);
                    progressTracker?.IncrementDoneItems();
                    // Cancellation is checked after a removal and after each subfolder, so the
                    // outer levels stop too.
                    if (cancellationToken.IsCancellationRequested)
                        return;
                }
            }
        }
        
		/// <summary>
		/// Builds absolute paths from the folder of the project file: with project file
		/// C:\P\project.json, "Main.xaml" becomes C:\P\Main.xaml. Path.Combine returns an entry
		/// unchanged when it is already absolute. Matching ignores case.
		/// </summary>
		private HashSet<string> GetUnmodifiablePaths(IEnumerable<string> unmodifiableProjectFiles)
		{
			var rootPath = _fileSystem.Path.GetDirectoryName(InternalProject.FilePath);
			return new HashSet<string>(
				unmodifiableProjectFiles.Select(s => _fileSystem.Path.Combine(rootPath, s)),
				StringComparer.OrdinalIgnoreCase);
		}
        
        /// <summary>
        /// Keeps id, version and on-disk FullPath, and always sets RuntimeBehavior.Detect.
        /// </summary>
        protected static ProjectPackage ToProjectPackage(ExtendedPackage justPackageWithPath)
        {
            return new ProjectPackage(justPackageWithPath.Package.Id, justPackageWithPath.Package.Version, RuntimeBehavior.Detect)
            {
                FullPath = justPackageWithPath.FullPath
            };
        }

        /// <summary>
        /// Replaces the whole installed-package list that AllPackages returns.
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
        /// Returns the enum member's name as text.
        /// </summary>
        public string GetProjectOutputType()
        {
            return InternalProject.DesignOptions.OutputType.ToString();
        }
        /// <summary>
        /// Raised through SafeInvoke, by SetReferences and by Rename respectively.
        /// </summary>
        public event EventHandler ReferencedPackagesUpdated;
        public event EventHandler ProjectPropertyChanged;

        /// <summary>
        /// Lets each subclass add its own fields before the template is returned from
        /// ConvertToTemplate.
        /// </summary>
        protected abstract IProjectTemplate AddCustomTemplateData(CustomProjectTemplate template);

        protected abstract IProjectItem GetProjectItemFromProjectData(string projectDataField, ref IProjectItem backingField);

        /// <summary>
        /// The subclass writes the item's path through setProjectDataField and keeps the backing
        /// field in step.
        /// </summary>
        protected abstract void SetProjectItemFromProjectData(IProjectItem value, Action<string> setProjectDataField, ref IProjectItem backingField);

        /// <summary>
        /// The first direct child that is a folder named exactly ".screenshots", compared
        /// case-sensitively; null when there is none or the children are null.
        /// </summary>
        public IProjectItem ScreenshotsFolder => Root.GetChildren()?
            .FirstOrDefault(child => child.ProjectItemType == ProjectItemType.Folder && child.Name == ".screenshots");

        /// <summary>
        /// Subscribers supply the task that HasObjects awaits.
        /// </summary>
        public event Func<Task<bool>> HasObjectsNeeded;
    }
}
