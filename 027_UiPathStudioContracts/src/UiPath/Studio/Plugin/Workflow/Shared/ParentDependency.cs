/*
 * Node of a package dependency tree: a package, its own dependency nodes and its assemblies, with
 * empty collections by default.
 */
using UiPath.Studio.Contracts.Packaging;

namespace UiPath.Studio.Plugin.Workflow.Shared;

[Serializable]
public sealed class ParentDependency
{
    public ProjectPackage Package { get; set; }
    public IReadOnlyCollection<ParentDependency> PackageDependencies { get; set; } = new List<ParentDependency>();
    public IReadOnlyCollection<string> Assemblies { get; set; } = Array.Empty<string>();
}
