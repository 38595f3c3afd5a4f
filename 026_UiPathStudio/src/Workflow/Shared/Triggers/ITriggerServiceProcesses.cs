namespace UiPath.Studio.Workflow.Shared.Triggers;

/// <summary>
/// Service exposed by project process to UiPath.Studio.Designers process that determines if a workflow can be set as main.
/// </summary>
public interface ITriggerServiceProjectEndpoint : ITriggerServiceIpcService
{
    /// <summary>
    /// Determines if a workflow can be set as main.
    /// </summary>
    public Task<bool> CanBeSetAsMain(string mainWorkflowFilePath, string workflowFilePath);
}

/// <summary>
/// Service exposed by the Shell process that determines if a workflow can be set as main.
/// </summary>
public interface ITriggerServiceShellEndpoint : ITriggerServiceIpcService
{
    /// <summary>
    /// Determines if a workflow can be set as main.
    /// </summary>
    public bool CanBeSetAsMain(string mainWorkflowFilePath, string workflowFilePath);
}
