/*
 * Picks style keys for a log entry's text block and label, with Priority giving each service an
 * ordering value.
 */
namespace UiPath.Studio.Shared.Interfaces
{
    public interface ILogStyleService
    {
        int Priority { get; }

        string GetTextBlockStyleKey(ILogEntryViewModel logEntryViewModel);

        string GetLabelStyleKey(ILogEntryViewModel logEntryViewModel);
    }
}
