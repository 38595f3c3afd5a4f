using UiPath.Studio.Contracts.Packaging;
using UiPath.Studio.Plugin.Workflow.Shared.Interfaces;

namespace UiPath.Studio.Plugin.Workflow.Shared.Extensions;

/// <summary>
/// Project model extensions
/// </summary>
public static class PackageExtensions
{
    /// <summary>
    /// Checks if the <see cref="ProjectPackage.Version"/> of the current <paramref name="package"/> belongs
    /// to the <paramref name="validVersionRange"/> range.
    /// </summary>
    public static bool IsVersionInRange(this ProjectPackage package, string validVersionRange)
    {
        // The range uses the NuGet version range syntax, and the check itself is done by that
        // helper.
        return NuGet.Utils.IsVersionInRange(package.Version, validVersionRange);
    }
    
    /// <summary>
    /// Checks if the package is in the list of packages of the current project.
    /// </summary>
    public static async Task<bool> ContainsPackage(this IProjectWrapper projectWrapper, string packageId, string packageVersion)
    {
        // Empty id or version can never match, so the project packages are not queried.
        if (string.IsNullOrEmpty(packageId) || string.IsNullOrEmpty(packageVersion))
        {
            return false;
        }

        // The third argument is null because only id and version are compared below.
        var neededPackage = new ProjectPackage(packageId, packageVersion, null);

        var allProjectPackages = await projectWrapper.GetAllProjectPackages();

        // Comparison is exact and case-sensitive on both id and version, so "1.0" does not match
        // "1.0.0". A null package list counts as no match.
        return (allProjectPackages ?? Enumerable.Empty<ProjectPackage>())
                .Any(p => p.Id == neededPackage.Id && p.Version == neededPackage.Version);
    }
}
