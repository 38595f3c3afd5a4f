using System.Collections.Generic;
using UiPath.Studio.Contracts.Packaging;

namespace UiPath.Studio.Contracts.Interfaces
{
  public enum PackageDependencyResolvedState
  {
    Unresolved,
    Resolved
  }

  /// <summary>
  /// Represents the service used for dependencies resolution
  /// </summary>
  public interface IPackageDependenciesService
  {
    /// <summary>
    /// Stores the NuGet library references for the current project for later usage.
    /// </summary>
    /// <param name="resolvedDependencies">Dictionary of resolved dependencies, keyed by package name</param>
    void PublishRestoredLibraries(Dictionary<string, PackageVersionDependencies> resolvedDependencies);

    IEnumerable<PackageDependencyState> GetPackageDependenciesState(string packageId, string packageVersion);

    /// <summary>
    /// Tries to resolve a library reference from a project.json
    /// </summary>
    /// <param name="packageId">The ID of the referenced library</param>
    /// <param name="resolvedVersion">The version being resolved</param>
    /// <returns><c>true</c> if the library reference was resolved, otherwise <c>false</c></returns>
    bool TryGetResolvedVersion(string packageId, out string resolvedVersion);

    string GetVersionRange(string version, RuntimeBehavior runtimeBehavior);

    bool IsNetCorePlatformPackage(string packageId);

    bool AreDependenciesValid();

    bool HasMissingDependencies(string packageId, string packageVersion);
  }
}
