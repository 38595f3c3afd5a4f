/*
 * Extends the package bindings service with enumeration of binding metadata lists, each paired
 * with a string.
 */
using System.Collections.Generic;

using UiPath.Studio.Activities.Api.PackageBindings;

namespace UiPath.Studio.Plugin.Workflow.Shared.Api
{
    public interface IPackageBindingsApiService : IPackageBindingsService
    {
        IEnumerable<(string, IList<PackageBindingMetadata>)> EnumerateMetadata();
    }
}
