/*
 * Mutable entry passed between loggers and targets. Data is null unless a producer fills it, as
 * OutputLogger does with details and raw JSON.
 */
namespace UiPath.Studio.Shared.Logging
{
    using System;
    using System.Collections.Generic;

    internal class LogEntry : ILogEntry
    {
        public string Message { get; set; }
        public DateTime TimeStamp { get; set; }
        public Exception Exception { get; set; }
        public Level Level { get; set; }
        public IReadOnlyDictionary<string, object> Data { get; set; }
    }
}
