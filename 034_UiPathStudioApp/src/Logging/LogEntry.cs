/*
 * Mutable implementation of ILogEntry, filled in by the logging helpers and by OutputLogger; no
 * property is validated, so Data may stay null.
 */
using System;
using System.Collections.Generic;

using UiPath.Studio.Contracts.Logs;

namespace UiPath.Studio.App.Logging
{
    internal sealed class LogEntry : ILogEntry
    {
        public string Message { get; set; }
        public DateTime TimeStamp { get; set; }
        public Exception Exception { get; set; }
        public Level Level { get; set; }
        public IReadOnlyDictionary<string, object> Data { get; set; }
    }
}
