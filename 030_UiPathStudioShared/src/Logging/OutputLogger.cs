/*
 * Turns execution output events into log entries and fans them out. WriteMessage sends each entry
 * through a target logger to whichever OutputLogger instance is registered with LogManager. That
 * instance raises LogMessage for subscribers and then writes the entry to the file log through
 * NLog. Nothing is delivered until an instance has been added with AddTarget.
 */
namespace UiPath.Studio.Shared.Logging
{
    using System;
    using System.Diagnostics;
    using System.Collections.Generic;
    using UiPath.Models;
    using UiPath.Studio.Shared.MVVM;

    public class OutputLogger : ILogTarget
    {
        public const string LogEntryDetailsTag = "Details";
        public const string LogEntryRawJSONTag = "RawJSON";
        /// <summary>
        /// Finds the registered OutputLogger by type name on first use, not when this field is
        /// created.
        /// </summary>
        private static readonly ILogger _memoryLogger = LogManager.GetLoggerForTarget<OutputLogger>();
        private static readonly ILogger _logger = LogManager.GetLogger<OutputLogger>();

        public event EventHandler<LogEntryArgs> LogMessage;

        public static void WriteMessage(LogEventArgs logEventArgs)
        {
            Argument.IsNotNull(nameof(logEventArgs), logEventArgs);
            try
            {
                var logEntry = BuildLogEntry(logEventArgs);
                _memoryLogger.Log(logEntry);
            }
            catch (Exception ex)
            {
                // Failures while building or forwarding an entry are only traced, so a bad event
                // never breaks the caller.
                Trace.TraceWarning(ex.ToString());
            }
        }

        private static ILogEntry BuildLogEntry(LogEventArgs logEventArgs)
        {
            var logLevel = Level.Debug;
            switch (logEventArgs.Level)
            {
                // Fatal collapses into Error; any value not listed becomes Debug.
                case LogLevel.Error:
                case LogLevel.Fatal:
                    logLevel = Level.Error;
                    break;
                case LogLevel.Warn:
                    logLevel = Level.Warning;
                    break;
                case LogLevel.Info:
                    logLevel = Level.Info;
                    break;
                default:
                    logLevel = Level.Debug;
                    break;
            }

            var details = new Dictionary<string, object>
            {
                {LogEntryDetailsTag, logEventArgs.FormattedMessage},
                {LogEntryRawJSONTag, logEventArgs.ToJson()}
            };

            return new LogEntry
            {
                Message = logEventArgs.ShortMessage,
                Level = logLevel,
                TimeStamp = logEventArgs.Timestamp,
                Data = details
            };
        }
        
        public void Log(ILogEntry entry)
        {
            // Subscribers see the Data details, while the NLog write below drops them.
            LogMessage?.Invoke(this, new LogEntryArgs(entry));
            _logger.Log(entry);
        }
    }
}
