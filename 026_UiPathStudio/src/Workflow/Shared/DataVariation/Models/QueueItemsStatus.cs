/*
 * Three-way filter over queue items by consumption state, with each member shown through a
 * localized description and the description type converter.
 */
using System.ComponentModel;
using UiPath.Shared;
using UiPath.Studio.Contracts.BaseClasses;

namespace UiPath.Studio.Workflow.Shared.DataVariation.Models
{
    [TypeConverter(typeof(UiPath.Studio.Contracts.BaseClasses.EnumDescriptionTypeConverter))]
    public enum QueueItemsStatus
    {
        /// <summary>
        /// All is the zero value, so an unset status defaults to All.
        /// </summary>
        [LocalizedDescription("QueueItemsStatus_All", typeof(UiPath.Project.LocalizationResources.strings))]
        All,
        [LocalizedDescription("QueueItemsStatus_OnlyConsumed", typeof(UiPath.Project.LocalizationResources.strings))]
        OnlyConsumed,
        [LocalizedDescription("QueueItemsStatus_OnlyNotConsumed", typeof(UiPath.Project.LocalizationResources.strings))]
        OnlyNotConsumed
    }
}
