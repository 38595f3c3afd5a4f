/*
 * Gives any ILogger one-line helpers for each severity. Each helper builds a LogEntry stamped with
 * local time and hands it to the logger's own Log method; the overloads differ only in level and
 * in whether an exception is attached.
 */
namespace UiPath.Studio.Shared.Logging
{
    using System;

    public static class ILoggerExtensions
    {
        /// <summary>
        /// Every helper goes through this builder. Data stays null, so entries made here carry no
        /// extra details, and a null exception is accepted.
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

        public static void Debug(this ILogger logger, string message)
        {
            // Passing null keeps the no-exception overloads on the same path as the exception
            // ones.
            Log(logger, null, message, Level.Debug);
        }

        public static void Debug(this ILogger logger, Exception exception, string message)
        {
            Log(logger, exception, message, Level.Debug);
        }

        public static void Info(this ILogger logger, string message)
        {
            Log(logger, null, message, Level.Info);
        }

        public static void Info(this ILogger logger, Exception exception, string message)
        {
            Log(logger, exception, message, Level.Info);
        }

        public static void Warning(this ILogger logger, string message)
        {
            Log(logger, null, message, Level.Warning);
        }

        public static void Warning(this ILogger logger, Exception exception, string message)
        {
            Log(logger, exception, message, Level.Warning);
        }

        public static void Error(this ILogger logger, string message)
        {
            Log(logger, null, message, Level.Error);
        }

        public static void Error(this ILogger logger, Exception exception, string message)
        {
            Log(logger, exception, message, Level.Error);
        }
    }
}
