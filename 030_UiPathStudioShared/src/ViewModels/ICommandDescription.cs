/*
 * Describes a command by analytics name, label and name, plus a settable icon brush string.
 */
namespace UiPath.Studio.Shared.ViewModels
{
    public interface ICommandDescription
    {
        string AnalyticsName { get; }

        string CommandLabel { get; }

        string CommandName { get; }

        string IconBrush { get; set; }
    }
}
