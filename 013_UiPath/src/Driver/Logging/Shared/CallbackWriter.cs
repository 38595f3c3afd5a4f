/*
 * Forwards each log entry to a delegate supplied at construction, so callers can receive entries
 * directly instead of writing them to a file or the console.
 */
#pragma warning disable CS0436 // Type conflicts with imported type
namespace UiPath.Driver.Logging.Shared
{
    using System;

    internal class CallbackWriter : ILogWriter
    {
        private Action<LogEntry> _callback;

        public CallbackWriter(Action<LogEntry> callback)
        {
            this._callback = callback;
        }

        public void WriteLog(LogEntry entry)
        {
            this._callback(entry);
        }
    }
}
