/*
 * Builds the single-line text form of a log entry used by the console, file and trace writers, and
 * maps each level to a one-letter tag.
 */
#pragma warning disable CS0436 // Type conflicts with imported type
namespace UiPath.Driver.Logging.Shared
{
    using System;
    using System.Diagnostics;

    internal static class LogEntryExtensions
    {
        /// <summary>
        /// The process id and assembly version are computed once, on first use of the class, and
        /// reused for every line.
        /// </summary>
        private static string CurrentProcessId = $"[{Process.GetCurrentProcess().Id}]";
        private static string LogVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version?.ToString() ?? string.Empty;

        public static string GetFormattedString(this LogEntry entry, bool addTimestampAndPid)
        {
            var processId = LogEntryExtensions.CurrentProcessId;
            var managedThreadId = "{" + Environment.CurrentManagedThreadId + "}";
            var logLevel = "[" + GetLogLevelPrefix(entry.Level) + "]";
            var timestamp = "[" + entry.GetTimestamp() + "]";

            var headerAddition = addTimestampAndPid ? $"{timestamp}{processId}" : string.Empty;
            // With the header, an Info entry renders as [HH:mm:ss.fff][pid]{thread}[I][(version)
            // File.cs:line][Member] message; without the header the line starts at {thread}.
            return $"{headerAddition}{managedThreadId}{logLevel}[({LogEntryExtensions.LogVersion}) {entry.FileName}.cs:{entry.LineNumber}][{entry.MemberName}] {entry.Message}";
        }

        public static string GetTimestamp(this LogEntry entry)
        {
            return string.Format("{0:HH:mm:ss.fff}", entry.Timestamp);
        }

        public static string GetLogLevelPrefix(LogLevel logLevel)
        {
            // Off maps to an empty tag, giving "[]"; unnamed enum values fall back to their
            // ToString name.
            return logLevel switch
            {
                LogLevel.Off => "",
                LogLevel.Error => "E",
                LogLevel.Warning => "W",
                LogLevel.Info => "I",
                LogLevel.Debug => "D",
                LogLevel.Verbose => "V",
                _ => logLevel.ToString()
            };
        }
    }
}
