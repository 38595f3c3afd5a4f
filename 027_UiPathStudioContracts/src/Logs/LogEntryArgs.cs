/*
 * Event arguments that carry one log entry to subscribers.
 */
using System;

namespace UiPath.Studio.Contracts.Logs;

public sealed class LogEntryArgs : EventArgs
{
    public LogEntryArgs(ILogEntry logEntry)
    {
        LogEntry = logEntry;
    }

    public ILogEntry LogEntry { get; }
}
