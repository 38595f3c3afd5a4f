namespace UiPath.Studio.Workflow.Shared.Execution;

public interface IWorkflowReferencesService
{
    /// <summary>
    /// Get the set of workflows that contain at least one invocation of another workflow from the project directory
    /// </summary>
    Task<WorkflowReferences> GetWorkflowReferences(IReadOnlyCollection<string> documentFilePaths, string projectDirectory, CancellationToken ct = default);
}
