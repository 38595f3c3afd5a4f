using System;
using System.Threading.Tasks;
using NuGet.Common;

namespace UiPath.NuGet
{
    /// <summary>
    /// A NuGet logger that writes each message as one line of text; <see cref="Trace"/> writes to the trace listeners.
    /// </summary>
    public sealed class TextLogger : LoggerBase
    {
        private readonly Action<string> _write;

        public TextLogger(Action<string> write) => _write = write;

        public static TextLogger Trace { get; } = new(message => System.Diagnostics.Trace.WriteLine(message));

        public override void Log(ILogMessage message) => _write(message.FormatWithCode());

        public override Task LogAsync(ILogMessage message)
        {
            Log(message);
            return Task.CompletedTask;
        }
    }
}
