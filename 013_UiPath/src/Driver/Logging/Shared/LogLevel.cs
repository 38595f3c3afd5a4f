/*
 * Log verbosity levels whose underlying values rise from Off (0) to Verbose (5).
 */
namespace UiPath.Driver.Logging.Shared
{
    internal enum LogLevel
    {
        Off,
        Error,
        Warning,
        Info,
        Debug,
        Verbose
    }

}
