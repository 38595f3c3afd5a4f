/*
 * Event payload carrying one log entry to LogMessage subscribers; the entry is not null-checked.
 */
namespace UiPath.Studio.Shared.Logging
{
    using System;

    public class LogEntryArgs : EventArgs
    {
        public LogEntryArgs(ILogEntry logEntry)
        {
            this.LogEntry = logEntry;
        }

        public ILogEntry LogEntry { get; }
    }
}
