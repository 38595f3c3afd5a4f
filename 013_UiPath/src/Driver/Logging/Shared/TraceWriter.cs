/*
 * Routes log entries to the System.Diagnostics trace listeners without the timestamp and process
 * id header, choosing the trace call by level.
 */
#pragma warning disable CS0436 // Type conflicts with imported type
namespace UiPath.Driver.Logging.Shared
{
    using System;
    using System.Diagnostics;

    internal class TraceWriter : ILogWriter
    {
        public void WriteLog(LogEntry entry)
        {
            var formattedEntry = entry.GetFormattedString(addTimestampAndPid: false);

            switch (entry.Level)
            {
                case LogLevel.Info:
                    Trace.TraceInformation(formattedEntry);
                    break;
                case LogLevel.Warning:
                    Trace.TraceWarning(formattedEntry);
                    break;
                case LogLevel.Error:
                    Trace.TraceError(formattedEntry);
                    break;
                // Debug and Verbose have no trace method of their own here and are sent as
                // information.
                case LogLevel.Debug:
                    Trace.TraceInformation(formattedEntry);
                    break;
                case LogLevel.Verbose:
                    Trace.TraceInformation(formattedEntry);
                    break;
                // Off, or any other value, throws here instead of being skipped as the console
                // writer does.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
