using UiPath.Analyzer.Shared;
using UiPath.Analyzer.Shared.Args;
using UiPath.Analyzer.Shared.RemoveUnused;
using UiPath.Shared;
using UiPath.Studio.App.Project;
using UiPath.Studio.Workflow.Shared.Interfaces;

namespace UiPath.Workflow.StandaloneAnalyzer;

internal sealed partial class WorkflowAnalyzerProject
{
    /// <summary>
    /// Which restored package leads to which (for the rules on unused dependencies), over the
    /// packages that carry assemblies. A context that can't be built is traced and left out: the
    /// analysis goes on without it.
    /// </summary>
    private static ObjectBrowserContext GetObjectBrowserContextSafe(PackageReference[] packageReferences, ProjectRestoreResult projectRestoreResult)
    {
        try
        {
            var restoreContext = new ProjectRestoreContext
            {
                Packages = projectRestoreResult.Packages ?? [],
                UnresolvedPackages = new HashSet<string>(projectRestoreResult.Unresolved ?? [], StringComparer.OrdinalIgnoreCase)
            };
            return RemoveUnusedDependenciesUtils.GetObjectBrowserContext(packageReferences, restoreContext, p => p.Assemblies?.Count > 0);
        }
        catch (Exception ex)
        {
            ex.Trace();
            return null;
        }
    }
}
