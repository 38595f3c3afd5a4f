/*
 * Looks up a restored package by id in IndexedPackages, returning default when the id is absent;
 * ProjectRestoreService builds that index ignoring case.
 */
using UiPath.Studio.Workflow.Shared.Interfaces;
using UiPath.Studio.Workflow.Shared.Project;

namespace UiPath.Studio.Workflow.Shared.Utilities;

public static class Extensions
{
    public static ExtendedPackage TryGetExtendedPackage(this ProjectRestoreResult result, string id)
    {
        if(result.IndexedPackages.TryGetValue(id, out ExtendedPackage value))
        {
            return value;
        }

        return default;
    }
}
