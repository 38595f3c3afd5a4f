using UiPath.Project;
using UiPath.Project.ProjectData;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Entities.Services
{
    /// <summary>Brings the assemblies of a project's entities stores up to date (publish, generated-assembly repair).</summary>
    public interface IEntitiesInstaller
    {
        Task RepairAllAsync(IProject project, bool isLibraryPublish, CancellationToken ct = default);
    }

    /// <summary>Copies the entities assemblies of a project where the compiler and the package look for them.</summary>
    public interface IEntitiesSerializer
    {
        /// <summary>The copied file, or an empty string when the store has no assembly.</summary>
        string CopyAssemblyToProjectRoot(IProject project, ProjectEntitiesStoreData store);

        IEnumerable<string> CopyAssemblyReferencesToProjectRoot(IProject project);
    }

    /// <summary>Brings the assemblies of a project's entities stores up to date (JIT assembly generation).</summary>
    public interface IEntitiesRepairService
    {
        Task RepairAllAsync(IWorkflowProject project, CancellationToken ct = default);
    }
}
