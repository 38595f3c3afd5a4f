/*
 * Result of a workflow reference lookup: collected file paths, or an entire-project flag.
 */
namespace UiPath.Studio.Workflow.Shared.Execution;

public sealed class WorkflowReferences
{
    public IReadOnlyCollection<string> Workflows { get; set; } = Array.Empty<string>();

    public bool IsEntireProject { get; set; }
}
