/*
 * Holds switches, read once from environment variables, that decide whether performance output
 * goes to the log, and builds anonymized file identifiers and size details for log entries.
 */
using System;
using System.IO.Abstractions;
using UiPath.Studio.App.Analytics;
using static UiPath.Shared.ExceptionMethods;

namespace UiPath.Studio
{
    public static class PerformanceLogHelpers
    {
        public static readonly bool EnableOutputToTelemetry = true;

        internal const string STUDIO_ENABLE_PERFORMANCE_LOG = "STUDIO_ENABLE_PERFORMANCE_LOG";
        /// <summary>
        /// True whenever the variable exists, whatever its value.
        /// </summary>
        public static readonly bool EnableOutputToLog = Environment.GetEnvironmentVariable(STUDIO_ENABLE_PERFORMANCE_LOG) != null;

        internal const string STUDIO_ENABLE_DETAILED_PERFORMANCE_LOG = "STUDIO_ENABLE_DETAILED_PERFORMANCE_LOG";
        /// <summary>
        /// Detailed output needs both variables; the detailed one alone has no effect.
        /// </summary>
        public static readonly bool EnableDetailedOutputToLog = EnableOutputToLog && Environment.GetEnvironmentVariable(STUDIO_ENABLE_DETAILED_PERFORMANCE_LOG) != null;

        public static string GetFileId(string fileName, string projectId, string projectDirectory, string factoryId)
        {
            try
            {
                // Drops as many leading characters from fileName as projectDirectory has, with
                // Math.Min keeping Substring in range. For example, /p/Main.xaml with /p gives
                // /Main.xaml, and a null directory keeps the whole name.
                var str = projectId + Environment.NewLine
                        + factoryId + Environment.NewLine
                        + (!string.IsNullOrEmpty(fileName) ? fileName.Substring(Math.Min(fileName.Length, projectDirectory?.Length ?? 0)) : "");
                return "ID: " + AnalyticsHelpers.AnonymizeString(str);
            }
            catch (Exception ex)
            {
                // Any failure is traced and yields an empty string, so a log call never throws
                // from here.
                ex.Trace(nameof(GetFileId));
                return string.Empty;
            }
        }

        public static string GetFileDetails(string fileName, string projectId, string projectDirectory, string factoryId, IFileSystem fileSystem)
        {
            try
            {
                if (string.IsNullOrEmpty(fileName))
                {
                    return string.Empty;
                }
                var id = GetFileId(fileName, projectId, projectDirectory, factoryId);
                // Shifting right by 10 turns bytes into whole kilobytes, rounding down, so 5000
                // bytes gives 4. A missing file throws and lands in the catch below.
                return $"{id}; KB: {fileSystem.FileInfo.New(fileName).Length >> 10}";
            }
            catch (Exception ex)
            {
                ex.Trace(nameof(GetFileDetails));
                return string.Empty;
            }
        }
    }
}
