/*
 * Plain settable holder for a command's analytics name, label, name and icon brush, all strings.
 */
namespace UiPath.Studio.Shared.ViewModels
{
    public class CommandDescription : ICommandDescription
    {
        public string AnalyticsName { get; set; }
        public string CommandLabel { get; set; }
        public string CommandName { get; set; }
        public string IconBrush { get; set; }
    }
}
