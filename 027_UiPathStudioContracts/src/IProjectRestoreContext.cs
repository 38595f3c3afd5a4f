/*
 * Interface pairing package path resolution with a read-only package collection and an editable
 * set of unresolved package strings.
 */
using System.Collections.Generic;

using UiPath.Studio.Workflow.Shared.Project;

namespace UiPath.Studio.Contracts
{
    public interface IProjectRestoreContext : IPackagePathResolver
    {
        IReadOnlyCollection<ExtendedPackage> Packages { get; }

        ISet<string> UnresolvedPackages { get; }
    }
}
