/*
 * Adapts an NLog logger to the contracts ILogger. Each entry becomes an NLog LogEventInfo named
 * after the wrapped logger, with the contract level mapped onto NLog's levels.
 */
using System;

using NLog;

using UiPath.Studio.Contracts.Logs;

namespace UiPath.Studio.App.Logging
{
    internal sealed class LoggerWrapper : UiPath.Studio.Contracts.Logs.ILogger
    {
        private readonly NLog.ILogger _innerLogger;

        public LoggerWrapper(NLog.ILogger wrappedLogger)
        {
            _innerLogger = wrappedLogger ?? throw new ArgumentNullException(nameof(wrappedLogger));
        }

        /// <summary>
        /// The entry's Data dictionary is not copied into the event. Only the message, timestamp,
        /// exception and level reach NLog.
        /// </summary>
        public void Log(ILogEntry entry)
        {
            _innerLogger.Log(new LogEventInfo
            {
                Message = entry.Message,
                TimeStamp = entry.TimeStamp,
                Exception = entry.Exception,
                Level = ConvertToLogLevel(entry.Level),
                LoggerName = _innerLogger.Name
            });
        }

        private NLog.LogLevel ConvertToLogLevel(Level logEntryLevel)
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
                // Any Level value other than the four handled above is logged at Debug rather than
                // rejected.
                default:
                    return LogLevel.Debug;
            }
        }
    }
}
