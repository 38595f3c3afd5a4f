/*
 * Exposes one settable set of activity package bindings as Items.
 */
using UiPath.StudioWeb.StudioCommon.Bindings;

namespace UiPath.Studio.Workflow.Shared.PackageBindings
{
    public interface IPackageBindingsMetadataService
    {
        ActivityPackageBindings Items { get; set; }
    }
}
