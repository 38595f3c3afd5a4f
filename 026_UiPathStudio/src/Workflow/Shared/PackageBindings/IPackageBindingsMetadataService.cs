/*
 * Holds the current activity package bindings as a value that can be read and replaced.
 */
using UiPath.StudioWeb.StudioCommon.Bindings;

namespace UiPath.Studio.Workflow.Shared.PackageBindings;

public interface IPackageBindingsMetadataService
{
    ActivityPackageBindings Items { get; set; }
}
