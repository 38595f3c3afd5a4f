using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.Activities.Api.PackageBindings;
using UiPath.Studio.Plugin.Workflow.Shared.Api;

namespace UiPath.Activities.Api.Workflow.PackageBindings
{
    /// <summary>
    /// Provides package bindings API service for managing package bindings metadata.
    /// </summary>
    public class PackageBindingsApiService : IPackageBindingsApiService, IPackageBindingsService
    {
        private readonly ConcurrentDictionary<string, ConcurrentBag<PackageBindingMetadata>> _packageBindingsMetadataCache =
            new ConcurrentDictionary<string, ConcurrentBag<PackageBindingMetadata>>();

        /// <summary>
        /// Enumerates package bindings metadata.
        /// </summary>
        /// <returns>An enumerable collection of package bindings metadata.</returns>
        public IEnumerable<(string, IList<PackageBindingMetadata>)> EnumerateMetadata()
        {
            foreach (var item in _packageBindingsMetadataCache)
            {
                if (item.Value != null)
                {
                    yield return (item.Key, item.Value.ToList());
                }
            }
        }

        /// <summary>
        /// Adds package binding metadata.
        /// </summary>
        /// <param name="packageBindingMetadata">The package binding metadata to add.</param>
        /// <exception cref="ArgumentNullException">Thrown when the package binding metadata is null.</exception>
        public void AddPackageBindingMetadata(PackageBindingMetadata packageBindingMetadata)
        {
            if (packageBindingMetadata is null)
            {
                throw new ArgumentNullException(nameof(packageBindingMetadata));
            }

            string activityType = packageBindingMetadata.ActivityType;
            _packageBindingsMetadataCache.GetOrAdd(activityType, _ => new ConcurrentBag<PackageBindingMetadata>()).Add(packageBindingMetadata);
        }
    }
}
