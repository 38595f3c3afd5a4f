/*
 * Pairs a package with its full path, dependency triples and assemblies, all init-only.
 */
using UiPath.NuGet;

namespace UiPath.Studio.Workflow.Shared.Project;

public struct ExtendedPackage
{
    public Package Package { get; init; }
    public string FullPath { get; init; }
    public List<(string, string, string)> Dependencies { get; init; }
    public List<string> Assemblies { get; init; }
}
