/*
 * Result of restoring a project's packages, convertible to an InstallPackagesResult.
 */
using UiPath.NuGet;
using UiPath.Studio.Workflow.Shared.Project;

namespace UiPath.Studio.Workflow.Shared.Interfaces;

public struct ProjectRestoreResult
{
    public IReadOnlyCollection<string> Assemblies { get; init; }
    public IReadOnlyCollection<ExtendedPackage> Packages { get; init; }
    public IReadOnlyDictionary<string, ExtendedPackage> IndexedPackages { get; init; }
    public bool Success { get; init; }
    public IEnumerable<string> Unresolved { get; init; }
    public string DestinationFolder { get; init; }

    public static implicit operator InstallPackagesResult(ProjectRestoreResult restoreResult)
    {
        // Keeps assemblies, destination and success, reduces each ExtendedPackage to its Package
        // and drops IndexedPackages and Unresolved; Packages must be set or this throws.
        return new(restoreResult.Assemblies, restoreResult.Packages.Select(p => p.Package).ToList().AsReadOnly(), restoreResult.DestinationFolder, restoreResult.Success);
    }
}
