/*
 * Describes a workflow project as the rest of the program uses it: identity, entry file, folders,
 * versioning, package dependencies, assemblies, web services, entity stores, entry points and
 * design data. Several collections are read-only here and change only through paired methods, such
 * as SetDependencies, SetReferencedPackages, and SetProjectId or GenerateProjectId. Assembly
 * queries go through GetAssemblies, which takes AssemblySource flags, and local assembly readers
 * are attached through RegisterLocalAssemblyReader.
 */
using System;
using System.Collections.Generic;
using UiPath.NuGet;
using UiPath.Project.FilesProvider;
using UiPath.Project.Interfaces;
using UiPath.Project.ProjectData;
using UiPath.Studio.Contracts.Packaging;
using UiPath.Studio.Contracts.Project;
using UiPath.Shared;

namespace UiPath.Project
{
    public interface IWorkflowProject
    {
        IEnumerable<Package> Dependencies { get; }
        string Description { get; set; }
        string[] ExcludedFiles { get; set; }
        string FilePath { get; set; }
        bool IsTemplate { get; set; }

        string LocalDataDirectory { get; }

        string Main { get; set; }

        /// <summary>
        /// MainPath has no setter; change the entry file through Main.
        /// </summary>
        string MainPath { get; }

        string Name { get; set; }

        /// <summary>
        /// ProjectId has no setter here; GenerateProjectId and SetProjectId are the interface's
        /// ways to change it.
        /// </summary>
        string ProjectId { get; }

        string PreviousProjectId { get; set; }

        bool IsApp { get; }

        string AppId { get; set; }

        bool MustRestoreAllDependencies { get; }

        void GenerateProjectId();

        void SetProjectId(Guid projectId);

        /// <summary>
        /// PackageTags is a set, so adding the same tag twice keeps a single copy.
        /// </summary>
        ISet<string> PackageTags { get; }

        string PackageContentFolder { get; set; }

        string PackageLibFolder { get; set; }

        string ProjectDirectory { get; }

        ProjectVersion ProjectVersion { get; set; }

        IEnumerable<string> WebServicesAssemblies { get; }

        IEnumerable<string> ReferencedAssemblies { get; }
        /// <summary>
        /// Read-only here; replace the whole list with SetReferencedPackages.
        /// </summary>
        IEnumerable<ProjectPackage> ReferencedPackages { get; }

        void SetReferencedPackages(IEnumerable<ProjectPackage> references);

        /// <summary>
        /// Useful for getting the dependencies from the project and local Assemblies. Not an exhaustive list.
        /// It has the same purpose as <see cref="ReferencedAssemblies"/>, but it is more generic and can be extended to support more assemblies or GAC assemblies
        /// for example
        /// </summary>
        /// <param name="sources"></param>
        /// <returns></returns>
        IReadOnlyCollection<string> GetAssemblies(AssemblySource sources);

        /// <summary>
        /// The reader's GetLocalFixedAssemblies and GetLocalCollectibleAssemblies each take a
        /// project and return paths, matching the LocalFixed and LocalCollectible flags of
        /// AssemblySource.
        /// </summary>
        void RegisterLocalAssemblyReader(ILocalAssembliesReader localAssembliesReader);

        ProjectData.RuntimeOptions RuntimeOptions { get; }

        ProjectData.DesignOptions DesignOptions { get; }

        ExpressionLanguage ExpressionLanguage { get; }

        /// <summary>
        /// The only member here that changes Dependencies, which has no setter.
        /// </summary>
        void SetDependencies(IEnumerable<Package> dependencies);

        string ToJson();

        /// <summary>
        /// Persist the project version to disk
        /// </summary>
        /// <param name="version">the new project version</param>
        void UpdateProjectVersion(ProjectVersion version);

        ICollection<ProjectData.ProjectWebServiceData> WebServices { get; }

        ICollection<ProjectData.ProjectEntitiesStoreData> EntitiesStores { get; }

        ProjectData.ProjectArguments Arguments { get; set; }

        ICollection<ProjectData.EntryPoint> EntryPoints { get; }

        ProjectData.TemplateProjectData TemplateProjectData { get; }

        ProjectData.PublishData PublishData { get; }

        Shared.TargetFramework TargetFramework { get; set; }

        string ExecutionInstallDirectory { get; }

        string GeneratedContentDirectory { get; }

        string PackageTempCompileDirectory { get; }

        string PackageBindingsFilePath { get; }

        string CoverageMergeWorkflowPath { get; set; }

        string PerformanceTestingBootloaderPath { get; set; }

        string AutomationHubIdeaUrl { get; set; }

        /// <summary>
        /// Design data has its own FilePath and ToJson, separate from this project's.
        /// </summary>
        IWorkflowProjectDesignData DesignData { get; }
    }
}
