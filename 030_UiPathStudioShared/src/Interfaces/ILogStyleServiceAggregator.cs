/*
 * Combines registered log style services behind the same two style key lookups.
 */
namespace UiPath.Studio.Shared.Interfaces
{
    public interface ILogStyleServiceAggregator
    {
        void Add(ILogStyleService service);
        string GetTextBlockStyleKey(ILogEntryViewModel logEntryViewModel);
        string GetLabelStyleKey(ILogEntryViewModel logEntryViewModel);
    }
}
