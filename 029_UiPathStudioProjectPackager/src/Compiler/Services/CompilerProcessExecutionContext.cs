/*
 * Bridges the compiler process's standard output to Studio logging and progress reporting. The
 * constructor subscribes to OutputDataReceived, and each non-empty line is parsed as a JSON
 * CompilerTraceMessage. The parsed message is formatted, logged to the output logger and to Trace
 * at a level mapped from its event type, and its progress value is passed to the optional
 * callback. Lines that fail to parse are ignored. IsCancelled is shared state that the caller's
 * cancellation handler sets and the caller reads after exit; Dispose detaches the handler and
 * clears Process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using UiPath.Models;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Logs;
using LogEventArgs = UiPath.Studio.Contracts.Logs.LogEventArgs;
using UiPath.Studio.ProjectPackager.Compiler.Models;

namespace UiPath.Studio.ProjectPackager.Compiler.Services
{
    public class CompilerProcessExecutionContext : IDisposable
    {
        private readonly IOutputLoggerService _outputLogger;
        private readonly Action<double?> _onProgressChanged;

        public Process Process { get; private set; }
        /// <summary>
        /// Written from the cancellation callback thread and read after the process has exited.
        /// </summary>
        public bool IsCancelled { get; set; }

        public CompilerProcessExecutionContext(Process process, IOutputLoggerService outputLogger, Action<double?> onProgressChanged = null)
        {
            _outputLogger = outputLogger;
            _onProgressChanged = onProgressChanged;

            IsCancelled = false;
            Process = process;
            Process.OutputDataReceived += Process_OutputDataReceived;
        }

        /// <summary>
        /// Any deserialization failure returns null, so plain-text output lines are dropped by the
        /// caller.
        /// </summary>
        private CompilerTraceMessage ParseMessage(string data)
        {
            CompilerTraceMessage traceMessage = null;

            try
            {
                using (var memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(data)))
                {
                    var serializer = new DataContractJsonSerializer(typeof(CompilerTraceMessage));

                    traceMessage = serializer.ReadObject(memoryStream) as CompilerTraceMessage;

                    memoryStream.Close();
                }
            }
            catch
            {
                return null;
            }

            return traceMessage;
        }

        private LogLevel GetLogLevel(TraceEventType eventType)
        {
            // Information and every unlisted type, such as Start or Stop, map to Info.
            switch (eventType)
            {
                case TraceEventType.Error:
                    return UiPath.Models.LogLevel.Error;
                case TraceEventType.Warning:
                    return UiPath.Models.LogLevel.Warning;
                case TraceEventType.Verbose:
                    return UiPath.Models.LogLevel.Trace;
                case TraceEventType.Critical:
                    return UiPath.Models.LogLevel.Fatal;
                case TraceEventType.Information:
                default:
                    return UiPath.Models.LogLevel.Info;
            }
        }

        private void Process_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            // This also stops the null Data raised when the output stream closes.
            if (string.IsNullOrEmpty(e.Data))
                return;

            var loggingMessage = string.Empty;
            var message = string.Empty;
            var compilerTraceMessage = ParseMessage(e.Data);

            if (compilerTraceMessage == null)
                return;

            if (!string.IsNullOrEmpty(compilerTraceMessage.Message))
            {
                // With Category Build, Message Compiling and DurationMs 120, message becomes
                // "Build: Compiling (120 unit)", where unit is the localized duration word.
                message = loggingMessage = compilerTraceMessage.Message;
                if (!string.IsNullOrEmpty(compilerTraceMessage.Category))
                    message = compilerTraceMessage.Category + ": " + loggingMessage;
                if (compilerTraceMessage.DurationMs != null)
                    message = string.Format("{0} ({1} {2})", message, compilerTraceMessage.DurationMs.Value, LocalizationResources.strings.CompilerProgressDurationUnit);
            }

            // A message with no text still reaches this point: LogMessage skips empty text, but
            // the progress callback still runs, possibly with null.
            var logLevel = GetLogLevel(compilerTraceMessage.EventType);
            LogMessage(message, logLevel);
            // Raised on the process output reading thread, not on the thread that started the
            // compile.
            _onProgressChanged?.Invoke(compilerTraceMessage.ExecutionProgress);
        }

        private void LogMessage(string message, LogLevel loglevel)
        {
            // The output logger always receives the entry; Trace mirrors it by level, except for
            // Text, which is not traced.
            if (!string.IsNullOrEmpty(message))
            {
                _outputLogger.Log(new LogEventArgs(DateTime.Now, message, loglevel));

                switch (loglevel)
                {
                    case LogLevel.Text:
                        {
                            break;
                        }
                    case LogLevel.Trace:
                    case LogLevel.Debug:
                        {
                            Trace.TraceInformation(message);
                            break;
                        }
                    case LogLevel.Info:
                        {
                            Trace.TraceInformation(message);
                            break;
                        }
                    case LogLevel.Warning:
                        {
                            Trace.TraceWarning(message);
                            break;
                        }
                    case LogLevel.Error:
                    case LogLevel.Fatal:
                        {
                            Trace.TraceError(message);
                            break;
                        }
                    default:
                        // Not reachable through GetLogLevel, which returns only Error, Warning,
                        // Trace, Fatal or Info.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        public void Dispose()
        {
            // Unsubscribing stops late output lines from being logged, and the cleared Process
            // makes a later cancellation skip Kill.
            if (Process != null)
            {
                Process.OutputDataReceived -= Process_OutputDataReceived;
                Process = null;
            }
        }
    }
}
