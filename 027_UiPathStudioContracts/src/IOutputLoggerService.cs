/*
 * Accepts log entries and clear or source-change requests, the latter two optionally for one
 * LogEventSource, each paired with a matching event.
 */
using System;

using UiPath.Studio.Contracts.Logs;

namespace UiPath.Studio.Contracts
{
    public interface IOutputLoggerService
    {
        event EventHandler<LogSourceEventArgs> ClearRaised;

        event EventHandler<LogEventArgs> LogRaised;

        event EventHandler<LogSourceEventArgs> SourceChanged;

        void Clear(LogEventSource? source = null);

        void Log(LogEventArgs logEventArgs);

        void ChangeSource(LogEventSource? source = null);
    }
}
