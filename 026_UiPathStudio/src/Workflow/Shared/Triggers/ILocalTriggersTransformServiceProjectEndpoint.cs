using UiPath.Studio.Shared.Triggers;

namespace UiPath.Studio.Workflow.Shared.Triggers;

/// <summary>
/// Service exposed by project process to Runtime that transforms local triggers in the workflows.
/// </summary>
public interface ILocalTriggersTransformServiceProjectEndpoint
{
    Task<StudioTransformResult> Transform(string startingWorkflowPath, IEnumerable<string> otherWorkflowPaths, CancellationToken cancellationToken);
}
