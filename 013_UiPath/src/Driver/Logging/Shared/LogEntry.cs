/*
 * Mutable value type holding one log record; Log.Write fills in its timestamp. Because it is a
 * struct, each writer receives its own copy.
 */
#pragma warning disable CS0436 // Type conflicts with imported type
namespace UiPath.Driver.Logging.Shared
{
    using System;

    internal struct LogEntry
    {
        public DateTime Timestamp { get; set; }

        public LogLevel Level { get; set; }

        public string Message { get; set; }

        public string FileName { get; set; }

        public int LineNumber { get; set; }

        public string MemberName { get; set; }
    }
}
