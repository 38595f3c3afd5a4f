/*
 * Groups a project's packages, dependency names, and a per-package dependency map. The map starts
 * empty, not null, so entries can be added at once.
 */
using System.Collections.Generic;
using UiPath.Studio.Contracts.Packaging;

namespace UiPath.Studio.Contracts.Ipc
{
    public sealed class IpcProjectDependencies
    {
        public IReadOnlyCollection<ProjectPackage> Packages { get; set; }
        public IReadOnlyCollection<string> Dependencies { get; set; }
        public Dictionary<string, IpcPackageDependencies> DependencyMap { get; set; } = new Dictionary<string, IpcPackageDependencies>();
    }
}
