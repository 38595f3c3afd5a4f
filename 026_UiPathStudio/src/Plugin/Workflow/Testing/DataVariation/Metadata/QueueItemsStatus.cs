/*
 * Filter over queue items by whether they have been consumed. Each member's display text comes
 * from a localized resource string through its description attribute.
 */
using System.ComponentModel;
using UiPath.Shared;
using UiPath.Studio.Contracts.BaseClasses;
using strings = UiPath.Project.LocalizationResources.strings;

namespace UiPath.Studio.Plugin.Workflow.Testing.DataVariation.Metadata
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum QueueItemsStatus
    {
        /// <summary>
        /// All is 0, so a default-initialized value selects every queue item regardless of
        /// consumption.
        /// </summary>
        [LocalizedDescription(nameof(strings.QueueItemsStatus_All), typeof(strings))]
        All = 0,

        [LocalizedDescription(nameof(strings.QueueItemsStatus_OnlyConsumed), typeof(strings))]
        OnlyConsumed = 1,

        [LocalizedDescription(nameof(strings.QueueItemsStatus_OnlyNotConsumed), typeof(strings))]
        OnlyNotConsumed = 2
    }
}
