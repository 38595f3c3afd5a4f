#pragma warning disable CS0436 // Type conflicts with imported type
namespace UiPath.Driver.Logging.Shared
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Writes the exception, and optionally its stack, as Error entries. Only one level of
    /// InnerException is written. Deeper inner exceptions are not logged.
    /// </summary>
    internal static class ExceptionExtensions
    {
        /// <summary>
        /// Logs the exception.
        /// </summary>
        /// <param name="ex">
        /// The exception that was thrown.
        /// </param>
        /// <param name="logStackTrace">
        /// Indicates whether to log the stack trace or not. Default is true.
        /// </param>
        /// <param name="filePath">
        /// The file path to the file where the log was triggered from.
        /// </param>
        /// <param name="lineNumber">
        /// The line number of the file where the log was triggered from.
        /// </param>
        /// <param name="memberName">
        /// The member name of the call site where the log was triggered from.
        /// </param>
        public static void Trace(
            this Exception ex,
            bool logStackTrace = true,
            [CallerFilePath] string filePath = "",
            [CallerLineNumber] int lineNumber = 0,
            [CallerMemberName] string memberName = "")
        {
            // Every entry carries the caller's file, line and member, not those of this helper.
            Log.Error($"Exception caught: {ex.GetType()},  message: {ex.Message}", filePath, lineNumber, memberName);
            if (logStackTrace)
            {
                Log.Error($"Exception stacktrace: {ex.StackTrace}", filePath, lineNumber, memberName);
            }

            if (ex.InnerException != null)
            {
                Log.Error($"InnerException: {ex.InnerException.GetType()}, message: {ex.InnerException.Message}", filePath, lineNumber, memberName);
                if (logStackTrace)
                {
                    Log.Error($"InnerException stacktrace: {ex.InnerException.StackTrace}", filePath, lineNumber, memberName);
                }
            }
        }

        /// <summary>
        /// Logs the exception.
        /// </summary>
        /// <param name="ex">
        /// The exception that was thrown.
        /// </param>
        /// <param name="message">
        /// The message in case the log level is used. The default 'how to use' is Exception on message.
        /// </param>
        /// <param name="logStackTrace">
        /// Indicates whether to log the stack trace or not. Default is true.
        /// </param>
        /// <param name="filePath">
        /// The file path to the file where the log was triggered from.
        /// </param>
        /// <param name="lineNumber">
        /// The line number of the file where the log was triggered from.
        /// </param>
        /// <param name="memberName">
        /// The member name of the call site where the log was triggered from.
        /// </param>
        public static void Trace(
            this Exception ex,
            string message,
            bool logStackTrace = true,
            [CallerFilePath] string filePath = "",
            [CallerLineNumber] int lineNumber = 0,
            [CallerMemberName] string memberName = "")
        {
            // Writes the custom message first, then passes the same call-site information on so
            // all entries point to one caller.
            Log.Error(message, filePath, lineNumber, memberName);

            ex.Trace(logStackTrace, filePath, lineNumber, memberName);
        }
    }
}
