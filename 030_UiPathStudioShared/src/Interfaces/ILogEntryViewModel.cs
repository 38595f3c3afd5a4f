/*
 * Read side of a log entry for views: its level and typed lookups of extra details by key.
 */
using UiPath.Studio.Shared.Logging;

namespace UiPath.Studio.Shared.Interfaces
{
    public interface ILogEntryViewModel
    {
        Level Level { get; }
        bool TryGetDetail<T>(string key, out T value);
    }
}
