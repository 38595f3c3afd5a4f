/*
 * Holds a single package bindings object, with reads and writes of it guarded by a lock.
 */
using System;
using UiPath.StudioWeb.StudioCommon.Bindings;

namespace UiPath.Studio.Workflow.Shared.PackageBindings
{

    public class PackageBindingsMetadataService : IPackageBindingsMetadataService
    {
        /// <summary>
        /// Static, so every instance shares one lock even though each instance has its own field.
        /// </summary>
        private static readonly object _syncObject = new Object();

        private ActivityPackageBindings _items = null;
        public ActivityPackageBindings Items
        {
            get
            {
                lock(_syncObject)
                {
                    return _items;
                }
            }

            set
            {
                lock(_syncObject)
                {
                    _items = value;
                }
            }
        }

    }
}
