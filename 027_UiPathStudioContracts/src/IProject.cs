/*
 * Describes a loaded project as a persistable item with editable entry points: identity, version,
 * directory layout, item tree root, packages, assemblies, web services, entities stores, tags,
 * publish data and target framework. Setters and add or remove calls exist for several of these,
 * and events signal package and property changes.
 */
using System.Collections.Generic;

namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// Entry point add and remove come from IEditProjectEntryPoints; GetEntryPoint below looks one
    /// up by file path.
    /// </summary>
    public interface IProject : IPersistableItem, IEditProjectEntryPoints
    {
        event System.EventHandler ReferencedPackagesUpdated;

        event System.EventHandler ProjectPropertyChanged;

        UiPath.Project.ProjectVersion ProjectVersion { get; }

        string ProjectId { get; }

        IProjectItem Root { get; }

        /// <summary>
        /// Settable, unlike Root, and holds a project item rather than a path.
        /// </summary>
        IProjectItem DefaultEntryPoint { get; set; }

        string Description { get; set; }

        string Directory { get; }

        bool IsTemplate { get; }

        string FactoryTag { get; set; }

        string LocalDataDirectory { get; }

        IProjectSettingsService Settings { get; }

        IGeneratedFilesRegistry GeneratedFilesRegistry { get; }

        IEnumerable<Packaging.ProjectPackage> ReferencedPackages { get; }

        IEnumerable<Packaging.ProjectPackage> AllPackages { get; }

        UiPath.Shared.TargetFramework TargetFramework { get; }

        IEnumerable<string> ReferencedAssemblies { get; }

        IEnumerable<string> LocalAssemblies { get; }

        IEnumerable<IWebServiceReference> ReferencedWebServices { get; }

        IEnumerable<UiPath.Project.ProjectData.ProjectEntitiesStoreData> EntitiesStores { get; }

        string AutomationHubIdeaUrl { get; set; }

        string DesignDataFilePath { get; }

        IReadOnlyCollection<UiPath.Project.ProjectData.ProjectTag> Tags { get; }

        bool SeparateRuntimeDependencies { get; set; }

        bool IncludeSources { get; set; }

        void SetReferences(IEnumerable<Packaging.ProjectPackage> referenceInfo);

        void SetInstalledPackages(IEnumerable<Packaging.ProjectPackage> allPackages);

        void AddWebService(IWebServiceReference service);

        /// <summary>
        /// Removal is by name and returns the IWebServiceReference, while AddWebService returns
        /// nothing.
        /// </summary>
        IWebServiceReference RemoveWebService(string name);

        bool CheckUniqueReference(IWebServiceReference webService);

        void ReloadWebServices();

        void AddEntitiesStore(UiPath.Project.ProjectData.ProjectEntitiesStoreData store);

        /// <summary>
        /// Removes by a service document string and returns an IEntitiesStore, while
        /// AddEntitiesStore takes ProjectEntitiesStoreData.
        /// </summary>
        UiPath.Project.ProjectData.IEntitiesStore RemoveEntitiesStore(string serviceDocument);

        Packaging.RuntimeBehavior DefaultPackageRuntimeBehavior { get; }

        UiPath.Project.ProjectData.PublishData PublishData { get; }

        /// <summary>
        /// Synchronous and returns nothing, unlike IProjectItem.Rename, which is async and returns
        /// a bool.
        /// </summary>
        void Rename(string newName);

        bool IsItemPathTracked(IProjectItem item);

        void SetTargetFramework(UiPath.Shared.TargetFramework targetFramework, IEnumerable<Packaging.ProjectPackage> references);

        /// <summary>
        /// Produces an IProjectTemplate from this project.
        /// </summary>
        IProjectTemplate ConvertToTemplate();

        UiPath.Project.ProjectData.EntryPoint GetEntryPoint(string filePath);

        UiPath.Project.ProjectData.Metadata.ProjectFileInfo GetFileInfo(string projectItemPath);

        void AddFileInfo(UiPath.Project.ProjectData.Metadata.ProjectFileInfo fileInfo);

        void RemoveFileInfo(UiPath.Project.ProjectData.Metadata.ProjectFileInfo fileInfo);

        /// <summary>
        /// Returns file info entries typed as the ProjectFileInfo subtype T.
        /// </summary>
        IEnumerable<T> GetAllFileInfo<T>() where T : UiPath.Project.ProjectData.Metadata.ProjectFileInfo;

        void SetTags(IEnumerable<UiPath.Project.ProjectData.ProjectTag> tags);

        string GetProjectOutputType();
    }
}
