/*
 * Receives log entries and exposes a LogMessage event for listeners.
 */
using System;

namespace UiPath.Studio.Shared.Logging
{
    public interface ILogTarget
    {
        void Log(ILogEntry entry);

        event EventHandler<LogEntryArgs> LogMessage;
    }
}
