/*
 * Appends formatted log entries to one file per day, in a configured directory or the temporary
 * directory. The constructor fills in missing configuration and creates the directory. Each write
 * opens the file, appends one line and closes it, so the file name is recomputed per entry and
 * rolls over at local midnight. Exceptions in both setup and writing are caught and dropped, so a
 * bad path loses entries without any error.
 */
#pragma warning disable CS0436 // Type conflicts with imported type
namespace UiPath.Driver.Logging.Shared
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Text;

    internal class FileLogWriter : ILogWriter
    {
        private FileLogConfiguration _fileLogConfig;
        private string _fullLogPath = string.Empty;

        /// <summary>
        /// The default constructor.
        /// </summary>
        public FileLogWriter()
            : this(new FileLogConfiguration())
        {
        }

        /// <summary>
        /// Constructor that allows configuration.
        /// </summary>
        /// <param name="fileLogConfig"></param>
        public FileLogWriter(FileLogConfiguration fileLogConfig)
        {
            this._fileLogConfig = fileLogConfig;
            try
            {
                // A blank name falls back to the executing assembly's name, and the caller's
                // configuration object is changed in place.
                if (string.IsNullOrWhiteSpace(this._fileLogConfig.FileName))
                {
                    this._fileLogConfig.FileName = Assembly.GetExecutingAssembly().GetName().Name ?? string.Empty;
                }

                if (string.IsNullOrEmpty(this._fileLogConfig.LogPath))
                {
                    this._fileLogConfig.LogPath = Path.GetTempPath();
                }

                this._fullLogPath = Path.GetFullPath(this._fileLogConfig.LogPath);
                if (!Directory.Exists(this._fullLogPath))
                {
                    Directory.CreateDirectory(this._fullLogPath);
                }
            }
            catch (Exception)
            {
            }
        }

        public void WriteLog(LogEntry entry)
        {
            try
            {
                // Disposing the StreamWriter also closes the FileStream, so the file is released
                // between entries.
                using (StreamWriter writer = new StreamWriter(this.GetLogStream(), Encoding.UTF8))
                {
                    writer.WriteLine(entry.GetFormattedString(true));
                }
            }
            catch (Exception)
            {
            }
        }

        public string GetLogFileName()
        {
            // With FileName "Driver" this gives yyyy-MM-dd_Driver.log under the full log path,
            // using local time, so a new file starts each local day.
            var fileName = $"{DateTime.Now:yyyy-MM-dd}_{this._fileLogConfig.FileName}.log";
            return Path.Combine(this._fullLogPath, fileName);
        }

        private FileStream GetLogStream()
        {
            return new FileStream(this.GetLogFileName(), FileMode.Append, FileAccess.Write);
        }
    }
}
