/*
 * Minimal logger that accepts a complete log entry.
 */
namespace UiPath.Studio.Shared.Logging
{
    public interface ILogger
    {
        void Log(ILogEntry entry);
    }
}
