using System.Collections.Generic;

namespace UiPath.Studio.Analyzer.Models;

/// <summary>
/// The whole project: its summary and its workflows, code files and dependencies.
/// </summary>
public interface IProjectModel : IInspectionObject
{
    IProjectSummary Project { get; }
    string EntryPointName { get; }
    IReadOnlyCollection<string> EntryPoints { get; }
    IReadOnlyCollection<IWorkflowModel> Workflows { get; }
    IReadOnlyCollection<IWorkflowModel> SkippedWorkflows { get; }
    IReadOnlyCollection<ICodeSourceFileModel> CodeSourceFiles { get; }
    IReadOnlyCollection<IDependency> Dependencies { get; }
    /// <summary>
    /// Null where no object browser looked at the project.
    /// </summary>
    IObjectBrowserSummary ObjectBrowserSummary { get; }
}
