/*
 * Answers dependency queries from an in-memory map of package id to extended package, which
 * callers fill through Packages; an unknown id yields an empty list.
 */
using UiPath.NuGet;
using UiPath.Studio.Workflow.Shared.Project;

namespace UiPath.WorkflowCompiler.Core.Services;

public class ProjectDependenciesProviderStandalone : IProjectDependenciesProvider
{
    public IEnumerable<Package> GetDependencies(Package package)
    {
        if (Packages.TryGetValue(package.Id, out var extendedPackage))
        {
            // Tuples with a null Item1 or Item3 are dropped, and a null Dependencies list yields
            // an empty result.
            return extendedPackage.Dependencies?.Where(d => d.Item1 is not null && d.Item3 is not null).Select(d => new Package(d.Item1, d.Item3)) ?? Array.Empty<Package>();
        }
        return Array.Empty<Package>();
    }

    public IDictionary<string, ExtendedPackage> Packages { get; set; } = new Dictionary<string, ExtendedPackage>();
}
