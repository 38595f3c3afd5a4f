/*
 * Event arguments that name a log event source, or hold null when no source is given.
 */
using System;

namespace UiPath.Studio.Contracts.Logs
{
    public sealed class LogSourceEventArgs : EventArgs
    {
        public LogSourceEventArgs(LogEventSource? source = null)
        {
            Source = source;
        }

        public LogEventSource? Source { get; set; }
    }
}
