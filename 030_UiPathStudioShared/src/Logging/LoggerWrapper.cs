/*
 * Adapts the Studio ILogger contract onto an NLog logger by copying message, time and exception
 * into an NLog event and translating the severity.
 */
namespace UiPath.Studio.Shared.Logging
{
    using System;

    using NLog;

    internal class LoggerWrapper : ILogger
    {
        private NLog.ILogger _innerLogger;
        public LoggerWrapper(NLog.ILogger wrappedLogger)
        {
            _innerLogger = wrappedLogger ?? throw new ArgumentNullException(nameof(wrappedLogger));
        }

        public void Log(ILogEntry entry)
        {
            // Data is not copied, so NLog never sees an entry's extra details; LoggerName reuses
            // the wrapped logger's name.
            _innerLogger.Log(new LogEventInfo
            {
                Message = entry.Message,
                TimeStamp = entry.TimeStamp,
                Exception = entry.Exception,
                Level = ConvertToLogLevel(entry.Level),
                LoggerName = _innerLogger.Name
            });
        }

        private LogLevel ConvertToLogLevel(Level logEntryLevel)
        {
            switch (logEntryLevel)
            {
                case Level.Error:
                    return LogLevel.Error;
                case Level.Info:
                    return LogLevel.Info;
                case Level.Debug:
                    return LogLevel.Debug;
                case Level.Warning:
                    return LogLevel.Warn;
                // Unmapped values fall back to Debug instead of throwing, so a new Level member
                // still logs.
                default:
                    return LogLevel.Debug;
            }
        }
    }
}
