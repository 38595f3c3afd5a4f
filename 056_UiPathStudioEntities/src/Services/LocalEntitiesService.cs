using System.IO.Abstractions;
using UiPath.Project;
using UiPath.Project.ProjectData;
using UiPath.Shared;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Entities;
using UiPath.Studio.Shared;

namespace UiPath.Studio.Entities.Services
{
    /// <summary>
    /// The entities stores of a project as they stand on disk: each store's assembly lies beside its
    /// service document (by default .entities/EntitiesStore.json), named after the store's assembly
    /// name. Generating a store's assembly anew needs the Data Service, which the standalone tools do
    /// not reach: a repair keeps the assemblies there are and reports a store that has none.
    /// </summary>
    internal sealed class LocalEntitiesService : IEntitiesInstaller, IEntitiesSerializer, ILocalEntitiesService, IEntitiesRepairService
    {
        private readonly IFileSystem _fileSystem;

        public LocalEntitiesService(IFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
        }

        public Task RepairAllAsync(IProject project, bool isLibraryPublish, CancellationToken ct = default)
            => Repair(project?.Directory, project?.EntitiesStores);

        public Task RepairAllAsync(IWorkflowProject project, CancellationToken ct = default)
            => Repair(project?.ProjectDirectory, project?.EntitiesStores);

        public IReadOnlyCollection<string> GetAssemblies(IWorkflowProject project)
            => (project?.EntitiesStores ?? []).Select(s => GetAssemblyPath(project.ProjectDirectory, s)).Where(_fileSystem.File.Exists).ToArray();

        public string CopyAssemblyToProjectRoot(IProject project, ProjectEntitiesStoreData store)
        {
            var assembly = GetAssemblyPath(project.Directory, store);
            if (!_fileSystem.File.Exists(assembly))
            {
                return string.Empty;
            }

            var target = _fileSystem.Path.Combine(project.Directory, _fileSystem.Path.GetFileName(assembly));
            _fileSystem.File.Copy(assembly, target, true);
            return target;
        }

        /// <summary>The stores' assemblies reference nothing beyond the packages of the project.</summary>
        public IEnumerable<string> CopyAssemblyReferencesToProjectRoot(IProject project) => [];

        private Task Repair(string projectDirectory, IEnumerable<ProjectEntitiesStoreData> stores)
        {
            foreach (var store in stores ?? [])
            {
                if (!_fileSystem.File.Exists(GetAssemblyPath(projectDirectory, store)))
                {
                    new InvalidOperationException($"The entities store {store.Namespace} has no assembly and the Data Service is not reachable to generate it.").Trace();
                }
            }

            return Task.CompletedTask;
        }

        private string GetAssemblyPath(string projectDirectory, ProjectEntitiesStoreData store)
        {
            var document = _fileSystem.Path.Combine(projectDirectory, store.ServiceDocument ?? WorkflowProjectConstants.EntitiesStoresDefaultPath);
            return _fileSystem.Path.Combine(_fileSystem.Path.GetDirectoryName(document), (store.AssemblyName ?? store.Namespace) + ".dll");
        }
    }
}
