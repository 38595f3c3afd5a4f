/*
 * Activity highlight that also names its workflow and can be passed wherever an activity
 * identifier is needed; its interface members read the inherited composite id.
 */
using System;
using UiPath.Executor.Debugger.Api.Models;
using UiPath.Shared.Workflow;

namespace UiPath.Studio.Plugin.Workflow.Debugger.Navigation.Models
{
    [Serializable]
    public sealed class WorkflowHighlight : ActivityHighlight, IActivityIdentifier
    {
        public WorkflowHighlight() { }
        /// <summary>
        /// Copies the id, id reference and file path from the identifier; WorkflowId stays unset.
        /// </summary>
        public WorkflowHighlight(IActivityIdentifier context)
        {
            ActivityId.Id = context.ActivityId;
            ActivityId.IdRef = context.ActivityIdRef;
            WorkflowFilePath = context.WorkflowFilePath;
        }

        string IActivityIdentifier.ActivityId => ActivityId.Id;

        public string WorkflowId { get; set; }
        public string WorkflowFilePath { get; set; }
        public string ActivityIdRef => ActivityId.IdRef;
    }
}
