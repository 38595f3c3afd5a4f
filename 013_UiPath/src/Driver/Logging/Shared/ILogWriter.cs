/*
 * Contract for a sink that receives each log entry to write.
 */
namespace UiPath.Driver.Logging.Shared
{
    internal interface ILogWriter
    {
        void WriteLog(LogEntry entry);
    }
}
