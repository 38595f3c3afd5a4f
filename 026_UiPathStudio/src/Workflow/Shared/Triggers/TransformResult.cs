/*
 * Carries a generated workflow's absolute path and whether it replaces the starting workflow.
 */
namespace UiPath.Studio.Workflow.Shared.Triggers
{
    public class TransformResult
    {
        public string GeneratedWorkflowAbsolutePath { get; set; }
        public bool ReplaceStartingWorkflow { get; set; }
    }
}
