/*
 * Result of a package update. Success is nullable, so it can be left unset, and both package lists
 * default to empty sequences rather than null.
 */
using System.Collections.Generic;
using System.Linq;

using UiPath.Studio.Contracts.Packaging;

namespace UiPath.Studio.App.Plugins.Models
{
    public sealed class PackageUpdateResult
    {
        public bool? Success { get; set; }
        public IEnumerable<ProjectPackage> RefusedPackages { get; set; } = Enumerable.Empty<ProjectPackage>();
        public IEnumerable<ProjectPackage> InstalledPackages { get; set; } = Enumerable.Empty<ProjectPackage>();
    }
}
