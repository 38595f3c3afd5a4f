/*
 * Stores package bindings behind a lock so that reads and writes of the reference do not
 * interleave. The lock object is static, so every instance shares the same lock.
 */
using Newtonsoft.Json;
using UiPath.StudioWeb.StudioCommon.Bindings;

namespace UiPath.Studio.Workflow.Shared.PackageBindings;

public class PackageBindingsMetadataService()
    : IPackageBindingsMetadataService
{
    private static object _syncObject = new();
    private ActivityPackageBindings _items;

    public ActivityPackageBindings Items
    {
        get
        {
            lock (_syncObject)
            {
                return _items;
            }
        }

        set
        {
            lock (_syncObject)
            {
                _items = value;
            }
        }
    }
}
