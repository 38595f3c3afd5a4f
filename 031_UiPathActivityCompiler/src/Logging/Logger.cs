/*
 * Writes compiler trace output through one formatter that every Logger instance shares, and a
 * static switch picks JSON or plain text. Each instance carries an optional logging scope whose
 * completed percentage is stamped onto every message it writes. The convenience methods build a
 * trace message and pass it to one WriteLine. That method formats the message, drops blank results
 * and sends the text to Trace, temporarily recoloring the console for errors and warnings.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System;

namespace UiPath.WorkflowProcessor.Common.Logging
{
    public class Logger
    {
        private static ILogMessageFormatter _messageFormatter;
        private static ConsoleColor _errorColor = ConsoleColor.Red;
        private static ConsoleColor _warningColor = ConsoleColor.Yellow;
        private static Boolean _logJsonMessages = false;
        
        private readonly LoggingScope _loggingScope;

        public static Boolean LogJsonMessages
        {
            get
            {
                return _logJsonMessages;
            }
            set
            {
                _logJsonMessages = value;
                var type = value ? typeof(JsonMessageFormatter) : typeof(TextMessageFormatter);
                // Replaces the formatter only when the current one is missing or of the other
                // kind, so setting the same value again keeps the existing instance.
                if (_messageFormatter == null || !type.IsAssignableFrom(_messageFormatter.GetType()))
                {
                    _messageFormatter = Activator.CreateInstance(type) as ILogMessageFormatter;
                }
            }
        }

        public static bool UseColorsForConsoleMessages { get; set; } = false;

        static Logger()
        {
            // Runs the setter so a text formatter exists before any WriteLine call; without it
            // _messageFormatter would still be null when first used.
            LogJsonMessages = false;
        }

        public Logger(LoggingScope loggingScope)
        {
            _loggingScope = loggingScope;
        }

        public string FormatErrorList(string header, IList<string> errorList, bool addQuotesToErrors = false)
        {
            // A null or empty list yields null, not the bare header, while a list holding only
            // blank entries still returns the header alone.
            if (errorList == null || errorList.Count == 0)
            {
                return null;
            }

            var sb = new StringBuilder(header);

            string quote = addQuotesToErrors ? "'" : "";
            foreach (var error in errorList)
            {
                if (!string.IsNullOrWhiteSpace(error))
                {
                    // Each entry goes on its own line. For example, header "Errors:" with ["x", "
                    // "] and quotes on gives "Errors:", a newline and " * 'x'", and the blank
                    // entry is skipped.
                    sb.Append(Environment.NewLine + " * " + quote + error + quote);
                }

                
            }
            
            return sb.ToString();
        }

        public void WriteLine(WorkflowProcessorTraceMessage message)
        {
            var txt = _messageFormatter.GetMessage(message);

            if (string.IsNullOrWhiteSpace(txt))
                return;

            var initialColor = Console.ForegroundColor;

            var color = initialColor;
            switch (message.EventType)
            {
                case TraceEventType.Error:
                    color = _errorColor;
                    break;
                case TraceEventType.Warning:
                    color = _warningColor;
                    break;
            }

            try
            {
                if (UseColorsForConsoleMessages && initialColor != color)
                {
                    Console.ForegroundColor = color;
                }

                Trace.WriteLine(txt);
            }
            finally
            {
                // Restores the original color in finally, so a Trace listener that throws cannot
                // leave the console recolored.
                if (UseColorsForConsoleMessages && initialColor != color)
                {
                    Console.ForegroundColor = initialColor;
                }
            }
        }

        public void WriteLine(string message, string category = null, TraceEventType evType = TraceEventType.Information, int? durationMs = null)
        {
            // Progress is null when no scope was given, which keeps it out of the serialized
            // message.
            WriteLine(new WorkflowProcessorTraceMessage()
            {
                Message = message,
                Category = category,
                EventType = evType,
                ExecutionProgress = _loggingScope?.OverallCompletedPercent,
                DurationMs = durationMs,
            });
        }

        public void WriteError(string message, string category = null)
        {
            WriteLine(message, category, TraceEventType.Error);
        }

        public void WriteWarning(string message, string category = null)
        {
            WriteLine(message, category, TraceEventType.Warning);
        }
    }
}
