/*
 * Holds the log file name suffix and the directory; empty values make FileLogWriter fill in
 * defaults and write them back into this object.
 */
#pragma warning disable CS0436 // Type conflicts with imported type
namespace UiPath.Driver.Logging.Shared
{
    internal class FileLogConfiguration
    {
        public string FileName { get; set; } = string.Empty;
        public string LogPath { get; set; } = string.Empty;
    }
}
