/*
 * Prints log entries to standard output with a timestamp and process id header. Errors are shown
 * in red and warnings in yellow, while the remaining levels use plain WriteLine.
 */
#pragma warning disable CS0436 // Type conflicts with imported type
namespace UiPath.Driver.Logging.Shared
{
    using System;

    internal class ConsoleLogWriter : ILogWriter
    {
        /// <summary>
        ///     Writes log entry.
        /// </summary>
        /// <param name="entry">
        ///     The entry to log.
        /// </param>
        public void WriteLog(LogEntry entry)
        {
            // The header with timestamp and process id is included here, unlike the trace writer's
            // form of the same line.
            var formattedEntry = entry.GetFormattedString(addTimestampAndPid: true);

            switch (entry.Level)
            {
                case LogLevel.Error:
                    // Set the ERROR text color to red
                    WriteWithColor(formattedEntry, ConsoleColor.Red);
                    break;

                case LogLevel.Warning:
                    // Set the WARN text color to yellow
                    WriteWithColor(formattedEntry, ConsoleColor.Yellow);
                    break;

                case LogLevel.Info:
                case LogLevel.Debug:
                case LogLevel.Verbose:
                    Console.WriteLine(formattedEntry);
                    break;

                // Off, and any value outside the named levels, writes nothing.
                case LogLevel.Off:
                default:
                    break;
            }
        }

        private static void WriteWithColor(string message, ConsoleColor color)
        {
            Console.ForegroundColor = color;
            Console.WriteLine(message);
            // The color is reset to White, not to the color that was set before the call, so later
            // console text comes out white.
            Console.ForegroundColor = ConsoleColor.White;
        }
    }
}
