/*
 * Answers dependency lookups from a Packages list set by the caller. Each dependency's first and
 * third tuple items become a Package, and entries where either item is null are skipped.
 */
using UiPath.NuGet;

namespace UiPath.Studio.ProjectPackager.Standalone;

public class ProjectDependenciesProviderStandalone : IProjectDependenciesProvider
{
    public IEnumerable<Package> GetDependencies(Package package)
    {
        var dependencies = Packages.FirstOrDefault(e => e.Package == package).Dependencies;

        return dependencies?.Where(d => d.Item1 is not null && d.Item3 is not null).Select(d => new Package(d.Item1, d.Item3)) ?? [];
    }

    public IEnumerable<ExtendedPackage> Packages { get; set; } = [];
}
