/*
 * Read-only contract exposing an activity type's tooltip and help link.
 */
namespace UiPath.Studio.Workflow.Shared.Interfaces;

public interface IActivityTypeInformation
{
    string Tooltip { get; }
    string HelpLink { get; }
}
