/*
 * Exposes an activity's tooltip text and help link.
 */
namespace UiPath.Studio.Plugin.Workflow.Services.Interfaces
{
    public interface IActivityTypeInformation
    {
        string Tooltip { get; }

        string HelpLink { get; }
    }
}
