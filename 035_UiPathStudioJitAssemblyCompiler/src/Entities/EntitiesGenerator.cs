/*
 * Provides entity assemblies to the JIT assembly pipeline and reports itself as a single service.
 * Generation awaits a repair of the project's entities and then lists the local entity assemblies.
 * Path lookup lists them without repairing. A project with no entity stores yields an empty
 * sequence either way.
 */
using UiPath.Project;
using UiPath.Studio.Contracts.Entities;
using UiPath.Studio.Entities.Services;
using UiPath.Studio.JitAssemblyCompiler.AssemblyGeneration.Interfaces;

namespace UiPath.Studio.JitAssemblyCompiler.Entities;

internal class EntitiesGenerator : IEntitiesGenerator, IJitAssemblyProvider
{
	private ILocalEntitiesService _localEntitiesLoader;

	private IEntitiesRepairService _entitiesRepairService;

	public EntitiesGenerator(ILocalEntitiesService _localEntitiesLoader, IEntitiesRepairService _entitiesRepairService)
	{
		this._localEntitiesLoader = _localEntitiesLoader;
		this._entitiesRepairService = _entitiesRepairService;
	}

	public int GetNumberOfServices(IWorkflowProject project)
	{
		return 1;
	}

	public ValueTask<IEnumerable<string>> GenerateAssemblies(IWorkflowProject project, IProgress<string> progress, CancellationToken ct = default(CancellationToken))
	{
		return RepairEntities(project, ct);
	}

	public IEnumerable<string> GetAssembliesPaths(IWorkflowProject project)
	{
		// A null EntitiesStores counts as zero, so such projects never reach the loader.
		return ((project.EntitiesStores?.Count ?? 0) > 0) ? _localEntitiesLoader.GetAssemblies(project).ToArray() : Array.Empty<string>();
	}

	private async ValueTask<IEnumerable<string>> RepairEntities(IWorkflowProject project, CancellationToken ct = default(CancellationToken))
	{
		if (project == null || (project.EntitiesStores?.Count ?? 0) == 0)
		{
			return Array.Empty<string>();
		}
		// The repair is awaited before listing, so the listing runs only after it completes, and
		// an exception from it skips the listing.
		await _entitiesRepairService.RepairAllAsync(project, ct);
		return _localEntitiesLoader.GetAssemblies(project);
	}
}
