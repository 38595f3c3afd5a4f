/*
 * Writes a set of activity package bindings for one project directory asynchronously, returning a
 * bool through the task.
 */
using UiPath.StudioWeb.StudioCommon.Bindings;

namespace UiPath.Studio.ActivitiesMetadata.PackageBindings
{
    public interface IPackageBindingsSerializer
    {
        System.Threading.Tasks.Task<bool> SavePackageBindings(string projectDirectory, System.Collections.Generic.IEnumerable<ActivityPackageBindings> activityPackageBindings);
    }
}
