/*
 * Shorthand logging methods for the contracts ILogger. Each Debug, Info, Warning or Error overload
 * passes its level to the three-argument Log extension. That extension builds a LogEntry and hands
 * it to the logger's own Log(ILogEntry).
 */
using System;

using UiPath.Studio.Contracts.Logs;

namespace UiPath.Studio.App.Logging
{
    public static class ILoggerExtensions
    {
        /// <summary>
        /// The entry is stamped here with DateTime.Now, which is local time, so callers never set a
        /// time. Data is left unset, so entries from these helpers carry no extra data.
        /// </summary>
        public static void Log(this ILogger logger, Exception exception, string message, Level level)
        {
            logger.Log(new LogEntry
            {
                TimeStamp = DateTime.Now,
                Level = level,
                Message = message,
                Exception = exception
            });
        }
        /// <summary>
        /// The overloads without an exception pass null in its place; the overloads with one attach
        /// it to the entry.
        /// </summary>
        public static void Debug(this ILogger logger, string message)
        {
            logger.Log(null, message, Level.Debug);
        }
        public static void Debug(this ILogger logger, Exception exception, string message)
        {
            logger.Log(exception, message, Level.Debug);
        }

        public static void Info(this ILogger logger, string message)
        {
            logger.Log(null, message, Level.Info);
        }

        public static void Info(this ILogger logger, Exception exception, string message)
        {
            logger.Log(exception, message, Level.Info);
        }

        public static void Warning(this ILogger logger, string message)
        {
            logger.Log(null, message, Level.Warning);
        }

        public static void Warning(this ILogger logger, Exception exception, string message)
        {
            logger.Log(exception, message, Level.Warning);
        }

        public static void Error(this ILogger logger, string message)
        {
            logger.Log(null, message, Level.Error);
        }

        public static void Error(this ILogger logger, Exception exception, string message)
        {
            logger.Log(exception, message, Level.Error);
        }
    }
}
