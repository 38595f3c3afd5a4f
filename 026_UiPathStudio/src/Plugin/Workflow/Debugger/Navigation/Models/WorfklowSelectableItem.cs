/*
 * Serializable name and optional item type describing a selectable workflow item.
 */
using System;

namespace UiPath.Studio.Plugin.Workflow.Debugger.Navigation.Models
{
    [Serializable]
    public sealed class WorfklowSelectableItem
    {
        public string Name { get; set; }
        public WorfklowItemType? Type { get; set; }
    }
}
