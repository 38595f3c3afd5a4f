/*
 * Runs a full repair of a project's generated assemblies and copies the results into the project
 * root, keeping track of the temporary files it copies there. RepairAllAssemblies first deletes
 * the files left by the previous run, then repairs entities, then referenced web services, then
 * every registered assembly provider, and finally copies web services and provider output to the
 * root. Each copied path goes into a shared list, which is returned to the caller and emptied
 * again by the next repair or by Cleanup. Cleanup deletes those files and removes the web services
 * from the root.
 */
#region Namespaces

using System.IO.Abstractions;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.ActivitiesGenerator;
using UiPath.Studio.Entities.Services;
using UiPath.Studio.JitAssemblyCompiler.Interfaces;
using UiPath.Studio.Plugin.Workflow.Contracts.ActivitiesGenerator;
using UiPath.Studio.Plugin.Workflow.Contracts.AssemblyGenerator;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.Plugin.Workflow.Shared.ActivitiesGenerator;
using UiPath.Studio.Shared;

#endregion

namespace UiPath.Studio.WebServiceRepair.Services;

public sealed class GeneratedAssembliesRepairService : IGeneratedAssembliesRepairService
{
    private readonly IFileSystem _fileSystem;
    private readonly IEntitiesInstaller _entitiesInstaller;
    private readonly IEntitiesSerializer _entitiesSerializer;
    private readonly IWebServiceRepairService _webServiceRepair;
    private readonly IWebServiceFileSystem _webServiceFileSystem;
    private readonly IAssemblyProviderCollection _assemblyProviders;
    
    /// <summary>
    /// Paths of files this service copied into the project root, deleted by CleanupCache;
    /// RepairAllAssemblies returns this same list instead of a copy.
    /// </summary>
    private readonly List<string> _tempFilesPaths = new ();
    
    public GeneratedAssembliesRepairService(IFileSystem fileSystem, IEntitiesInstaller entitiesInstaller, IEntitiesSerializer entitiesSerializer, 
        IWebServiceRepairService webServiceRepair, IWebServiceFileSystem webServiceFileSystem, IAssemblyProviderCollection assemblyProviderCollection)
    {
        _fileSystem = fileSystem;
        _entitiesInstaller = entitiesInstaller;
        _entitiesSerializer = entitiesSerializer;
        _webServiceRepair = webServiceRepair;
        _webServiceFileSystem = webServiceFileSystem;
        _assemblyProviders = assemblyProviderCollection;
    }

    public int GetNumberOfServices(IWorkflowProjectModel project)
    {
        // One per registered provider, one per referenced web service, plus one more.
        return _assemblyProviders.Count() + project.ReferencedWebServices.Count() + 1;
    }

    public async Task<IEnumerable<string>> RepairAllAssemblies(IWorkflowProjectModel project, string initiatedBy,
        IProgress<string> progress, CancellationToken ct = default)
    {
        // Deletes the previous run's copies first, so the returned list only holds this run's
        // files.
        CleanupCache();
        await RepairEntities(project, initiatedBy, ct);

        if (project.ReferencedWebServices.Any())
        {
            await _webServiceRepair.RepairAllServicesAsync(project, progress, ct);
        }

        // No referenced assemblies are passed, so each provider repairs using what it already
        // holds.
        await _assemblyProviders.RepairAssemblyProvidersAsync(project, referencedAssemblies: null, progress, ct);

        await CopyAssembliesToRoot(project, initiatedBy, ct);
        // The caller receives the live list, which the next RepairAllAssemblies or Cleanup call
        // empties.
        return _tempFilesPaths;
    }

    public void Cleanup(IWorkflowProjectModel project)
    {
        CleanupCache();
        _webServiceFileSystem.CleanWebServicesFromRoot(project.Directory,
        project.ReferencedWebServices
            .Select(rws => rws.ToProjectWebService())
            .ToList());
    }

    private async Task CopyAssembliesToRoot(IWorkflowProjectModel project, string initiatedBy, CancellationToken ct = default)
    {
        _webServiceFileSystem.CopyWebServicesToRoot(project.Directory, project.LocalDataDirectory,
            project.ReferencedWebServices
                .Select(rws => rws.ToProjectWebService())
                .ToList());

        var results = await _assemblyProviders.CopyAssembliesToRoot(project, initiatedBy, ct);
        _tempFilesPaths.AddRange(results);
    }

    private async Task RepairEntities(IWorkflowProjectModel project, string initiatedBy, CancellationToken ct = default)
    {
        // The pattern also matches a null project or null stores, so entity repair is skipped
        // unless at least one store exists.
        if (project?.EntitiesStores?.Count() is not > 0) return;

        // The flag is true only when the repair was started by "ExtractAsLibrary".
        await _entitiesInstaller.RepairAllAsync(project, initiatedBy == "ExtractAsLibrary", ct);
        foreach (var entitiesStore in project.EntitiesStores)
        {
            var filePath = _entitiesSerializer.CopyAssemblyToProjectRoot(project, entitiesStore);
            // A null or empty path is not recorded, so it is never deleted later.
            if (!string.IsNullOrEmpty(filePath))
            {
                _tempFilesPaths.Add(filePath);
            }
        }

        var references = _entitiesSerializer.CopyAssemblyReferencesToProjectRoot(project);
        _tempFilesPaths.AddRange(references);
    }

    private void CleanupCache()
    {
        // Uses TryDeleteFile for each path before the list is cleared.
        _tempFilesPaths.ForEach(o => _fileSystem.TryDeleteFile(o));
        _tempFilesPaths.Clear();
    }
}
