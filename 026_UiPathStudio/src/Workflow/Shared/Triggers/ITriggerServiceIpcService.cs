namespace UiPath.Studio.Workflow.Shared.Triggers;

public interface ITriggerServiceIpcService
{
    /// <summary>
    /// Determine if the workflow needs local triggers processing (if it has LocalTriggerInterruptionScope, LocalTriggerScope or LocalTriggerBreakActivity).
    /// </summary>
    public Task<bool> NeedsLocalTriggersProcessing(string workflowFilePath, CancellationToken token = default);

    /// <summary>
    /// Determine if the workflow has a trigger by kind.
    /// </summary>
    public Task<bool> HasTriggers(string workflowFilePath, TriggerKind kind);
}
