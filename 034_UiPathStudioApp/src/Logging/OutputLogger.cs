/*
 * Feeds output log events into the contract logging pipeline. Static WriteMessage turns a
 * LogEventArgs into a LogEntry and sends it through a logger that forwards to the OutputLogger
 * instance registered as a target in LogManager. That instance's Log raises LogMessage for
 * subscribers, then writes the entry to an NLog-backed logger. If no OutputLogger target is
 * registered, entries from WriteMessage are dropped.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using UiPath.Models;
using UiPath.Studio.Contracts.Logs;
using LogEventArgs = UiPath.Studio.Contracts.Logs.LogEventArgs;

namespace UiPath.Studio.App.Logging
{
    public sealed class OutputLogger : ILogTarget
    {
        /// <summary>
        /// The registered OutputLogger target is looked up on first use, so the instance can be
        /// added after this field is initialized.
        /// </summary>
        private static readonly ILogger _memoryLogger = LogManager.GetLoggerForTarget<OutputLogger>();
        private static readonly ILogger _logger = LogManager.GetLogger<OutputLogger>();
        public const string LogEntryDetailsTag = "Details";
        public const string LogEntryRawJSONTag = "RawJSON";

        public event EventHandler<LogEntryArgs> LogMessage;

        /// <summary>
        /// A null argument is logged and thrown. Any other failure while building or dispatching
        /// the entry, including one from a LogMessage handler, is only written as a trace warning.
        /// </summary>
        public static void WriteMessage(LogEventArgs logEventArgs)
        {
            AssertNotNull(logEventArgs);

            try
            {
                var entry = BuildLogEntry(logEventArgs);
                _memoryLogger.Log(entry);
            }
            catch (Exception e)
            {
                Trace.TraceWarning(e.ToString());
            }
        }

        private static ILogEntry BuildLogEntry(LogEventArgs logEventArgs)
        {
            Level level;
            // Fatal is folded into Error and Trace into Debug; any level not listed here also
            // becomes Debug.
            switch (logEventArgs.Level)
            {
                case LogLevel.Fatal:
                case LogLevel.Error:
                    level = Level.Error;
                    break;
                case LogLevel.Warn:
                    level = Level.Warning;
                    break;
                case LogLevel.Information:
                    level = Level.Info;
                    break;
                case LogLevel.Trace:
                case LogLevel.Debug:
                default:
                    level = Level.Debug;
                    break;
            }

            // The full formatted message and the JSON form travel in Data under the Details and
            // RawJSON keys, while Message holds only the short form.
            var data = new Dictionary<string, object>
            {
                { LogEntryDetailsTag, logEventArgs.FormattedMessage },
                { LogEntryRawJSONTag, logEventArgs.ToJson() }
            };

            return new LogEntry
            {
                Message = logEventArgs.ShortMessage,
                Level = level,
                TimeStamp = logEventArgs.Timestamp,
                Data = data
            };
        }

        /// <summary>
        /// Subscribers receive the entry before it is written to the NLog-backed logger, and that
        /// logger does not pass Data on.
        /// </summary>
        public void Log(ILogEntry entry)
        {
            LogMessage?.Invoke(this, new LogEntryArgs(entry));
            _logger.Log(entry);
        }

        private static void AssertNotNull(LogEventArgs logEventArgs)
        {
            if (logEventArgs == null)
            {
                var argumentName = nameof(logEventArgs);
                var message = "Argument " + argumentName + " cannot be null";
                _logger.Error(message);
                throw new ArgumentNullException(argumentName, message);
            }
        }
    }
}
