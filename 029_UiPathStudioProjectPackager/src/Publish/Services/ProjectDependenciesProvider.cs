/*
 * Turns the dependency state that the injected service reports for one package into packages made
 * of an id and a resolved version.
 */
using UiPath.NuGet;
using UiPath.Studio.Contracts.Interfaces;
using UiPath.WorkflowCompiler.Core.Services;

namespace UiPath.Studio.ProjectPackager.Publish.Services;

public class ProjectDependenciesProvider : IProjectDependenciesProvider
{
    private readonly IPackageDependenciesService _packageDependenciesService;

    public ProjectDependenciesProvider(IPackageDependenciesService packageDependenciesService)
    {
        this._packageDependenciesService = packageDependenciesService;
    }

    public IEnumerable<Package> GetDependencies(Package package)
    {
        // Entries that are null, or that lack an id or a resolved version, are dropped. The
        // filtering and projection are deferred until the result is enumerated.
        return this._packageDependenciesService
            .GetPackageDependenciesState(package.Id, package.Version)
            .Where(r => r != null && r.Id != null && r.ResolvedVersion != null)
            .Select(r => new Package(r.Id, r.ResolvedVersion));
    }
}
