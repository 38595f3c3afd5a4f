/*
 * Extension methods answering package questions about a project: whether a package version falls
 * in a range, which is delegated to Utils, and whether the project already lists an exact package
 * id and version.
 */
using NuGet.Versioning;

using UiPath.NuGet;
using UiPath.Project.ProjectData;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Packaging;
using UiPath.Studio.Contracts.Publish;
using UiPath.Studio.Shared.Extensions;

namespace UiPath.Studio.Workflow.Shared.Extensions;

public static class PackageExtensions
{
    public static bool IsVersionInRange(this ProjectPackage package, string validVersionRange)
        => Utils.IsVersionInRange(package.Version, validVersionRange);

    public static async Task<bool> ContainsPackage(this IProjectWrapper projectWrapper, string packageId, string packageVersion)
    {
        // An empty id or version returns false without loading the project's packages.
        if (string.IsNullOrEmpty(packageId) || string.IsNullOrEmpty(packageVersion))
        {
            return false;
        }

        var neededPackage = new ProjectPackage(packageId, packageVersion);

        var projectPackages = await projectWrapper.GetAllProjectPackages();

        // A null package list counts as empty; a match needs both Id and Version equal to those of
        // neededPackage.
        return (projectPackages ?? Enumerable.Empty<ProjectPackage>())
            .Any(p => p.Id == neededPackage.Id && p.Version == neededPackage.Version);
    }
}
