/*
 * Serializable outcome of highlighting in a workflow: the workflow id and whether the activity is
 * visible, which every constructor and the initializer set to true.
 */
using System;

namespace UiPath.Studio.Plugin.Workflow.Debugger.Navigation.Models
{
    [Serializable]
    public class WorkflowHighlightResult
    {
        public WorkflowHighlightResult()
        {
            IsActivityVisible = true;
        }

        public WorkflowHighlightResult(string workflowId)
        {
            WorkflowId = workflowId;
            IsActivityVisible = true;
        }

        public string WorkflowId { get; set; }
        public bool IsActivityVisible { get; set; } = true;
    }
}
