/*
 * Static logging front end. The level methods capture the caller's file, line and member through
 * compiler attributes, drop entries the enabled level excludes, and pass each remaining entry to
 * every registered writer in registration order. The enabled level starts from an environment
 * variable and can later be set from a string. The writer list and all settings are process-wide
 * static state.
 */
#pragma warning disable CS0436 // Type conflicts with imported type
namespace UiPath.Driver.Logging.Shared
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    internal static class Log
    {
        /// <summary>
        /// Writers are called in the order they were registered; a writer added twice receives each
        /// entry twice.
        /// </summary>
        private static readonly List<ILogWriter> s_logWriters = new List<ILogWriter>();
        /// <summary>
        /// Default truncation limit in characters: 1024 * 10 = 10240.
        /// </summary>
        public static readonly int s_MaxMessageSize = 1024 * 10;

        /// <summary>
        /// Computed once, when the class is initialized, from the environment variable.
        /// </summary>
        public static LogLevel EnabledLevel { get; set; } = GetDefaultLogLevel();

        /// <summary>
        /// Messages longer than this many characters are cut to this length; setting null turns
        /// truncation off.
        /// </summary>
        public static int? MaxMessageSize { get; set; } = s_MaxMessageSize;

        private static LogLevel GetDefaultLogLevel()
        {
            return GetLogLevelFromEnvVar();
        }

        public static bool IsLoggingEnabled()
        {
            return (EnabledLevel != LogLevel.Off);
        }

        /// <summary>
        /// Unrecognized strings, including "off", leave EnabledLevel unchanged; a null string
        /// throws on ToLower.
        /// </summary>
        public static void InitLogLevelFromString(string logLevel)
        {
            switch (logLevel.ToLower())
            {
                case "error":
                    EnabledLevel = LogLevel.Error;
                    break;
                case "warning":
                    EnabledLevel = LogLevel.Warning;
                    break;
                case "info":
                    EnabledLevel = LogLevel.Info;
                    break;
                case "debug":
                    EnabledLevel = LogLevel.Debug;
                    break;
                case "verbose":
                    EnabledLevel = LogLevel.Verbose;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Writers cannot be removed one at a time; ClearWriters empties the whole list.
        /// </summary>
        public static void RegisterWriter(ILogWriter writer)
        {
            s_logWriters.Add(writer);
        }

        public static void ClearWriters()
        {
            s_logWriters.Clear();
        }

        internal static void Info(
            string message,
            [CallerFilePath] string filePath = "",
            [CallerLineNumber] int lineNumber = 0,
            [CallerMemberName] string memberName = "")
        {
            // An entry is built only when EnabledLevel compares greater than or equal to its
            // level, so the numeric order of the LogLevel values decides which levels pass.
            if (EnabledLevel >= LogLevel.Info)
            {
                Write(new LogEntry
                {
                    Level = LogLevel.Info,
                    Message = message,
                    FileName = GetFileName(filePath),
                    LineNumber = lineNumber,
                    MemberName = memberName
                });
            }
        }

        internal static void Warning(
            string message,
            [CallerFilePath] string filePath = "",
            [CallerLineNumber] int lineNumber = 0,
            [CallerMemberName] string memberName = "")
        {
            if (EnabledLevel >= LogLevel.Warning)
            {
                Write(new LogEntry
                {
                    Level = LogLevel.Warning,
                    Message = message,
                    FileName = GetFileName(filePath),
                    LineNumber = lineNumber,
                    MemberName = memberName
                });
            }
        }

        internal static void Error(
            string message,
            [CallerFilePath] string filePath = "",
            [CallerLineNumber] int lineNumber = 0,
            [CallerMemberName] string memberName = "")
        {
            if (EnabledLevel >= LogLevel.Error)
            {
                Write(new LogEntry
                {
                    Level = LogLevel.Error,
                    Message = message,
                    FileName = GetFileName(filePath),
                    LineNumber = lineNumber,
                    MemberName = memberName
                });
            }
        }

        internal static void Debug(
            string message,
            [CallerFilePath] string filePath = "",
            [CallerLineNumber] int lineNumber = 0,
            [CallerMemberName] string memberName = "")
        {
            if (EnabledLevel >= LogLevel.Debug)
            {
                Write(new LogEntry
                {
                    Level = LogLevel.Debug,
                    Message = message,
                    FileName = GetFileName(filePath),
                    LineNumber = lineNumber,
                    MemberName = memberName
                });
            }
        }

        internal static void Verbose(
            string message,
            [CallerFilePath] string filePath = "",
            [CallerLineNumber] int lineNumber = 0,
            [CallerMemberName] string memberName = "")
        {
            if (EnabledLevel >= LogLevel.Verbose)
            {
                Write(new LogEntry
                {
                    Level = LogLevel.Verbose,
                    Message = message,
                    FileName = GetFileName(filePath),
                    LineNumber = lineNumber,
                    MemberName = memberName
                });
            }
        }

        /// <summary>
        /// Fills in the timestamp and placeholder names and trims the message, then hands the same
        /// entry value to each writer in turn.
        /// </summary>
        private static void Write(LogEntry entry)
        {
            entry.Timestamp = DateTime.Now;

            // Null names become "??", so writers reached through this path never format a null
            // file or member name.
            if (entry.FileName == null)
            {
                entry.FileName = "??";
            }

            if (entry.MemberName == null)
            {
                entry.MemberName = "??";
            }

            if (entry.Message != null)
            {
                if (MaxMessageSize.HasValue)
                {
                    if (entry.Message.Length > MaxMessageSize.Value)
                    {
                        // Example: with MaxMessageSize 10240, a 12000-character message keeps its
                        // first 10240 characters; a null message passes through as is.
                        entry.Message = entry.Message.Substring(0, MaxMessageSize.Value);
                    }
                }
            }

            // An exception thrown by a writer propagates to the logging caller and skips the
            // writers after it in the list.
            for (int i = 0; i < s_logWriters.Count; i++)
            {
                s_logWriters[i].WriteLog(entry);
            }
        }

        private static string GetFileName(string filePath)
        {
            if (filePath == null)
            {
                return "??";
            }

            // Backslashes are turned into the platform separator so Windows-style caller paths
            // still reduce to the bare name, e.g. C:\src\Log.cs gives Log.
            return System.IO.Path.GetFileNameWithoutExtension(filePath.Replace('\\', System.IO.Path.DirectorySeparatorChar));
        }

        private static LogLevel GetLogLevelFromEnvVar()
        {
            try
            {
                // Any non-empty value turns on Verbose, whatever its content; an unset or empty
                // variable, or a failure reading it, gives Off.
                string envVar = Environment.GetEnvironmentVariable("UIPATH_LOG_LEVEL");

                if (!string.IsNullOrEmpty(envVar))
                {
                    return LogLevel.Verbose;
                }
            }
            catch (Exception)
            {
                return LogLevel.Off;
            }

            return LogLevel.Off;
        }
    }
}
