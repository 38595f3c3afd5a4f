/*
 * Serializable request to highlight an activity, identified by its id and optional id reference,
 * with a highlight type that defaults to focus-only and an optional selectable item.
 */
using System;
using UiPath.Shared.Workflow;

namespace UiPath.Studio.Plugin.Workflow.Debugger.Navigation.Models
{
    [Serializable]
    public class ActivityHighlight
    {
        public ActivityHighlight(string activityId, string activityIdRef = null)
        {
            ActivityId.Id = activityId;
            ActivityId.IdRef = activityIdRef;
        }

        public ActivityHighlight() { }

        public HighlightType Type { get; set; } = HighlightType.FocusOnly;
        public CompositeActivityId ActivityId { get; } = new CompositeActivityId();
        public WorfklowSelectableItem Item { get; set; }
    }
}
