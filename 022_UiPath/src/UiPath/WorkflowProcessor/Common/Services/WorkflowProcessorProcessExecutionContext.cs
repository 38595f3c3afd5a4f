/*
 * Listens to a process's standard-output lines and treats each line as a JSON trace message. A
 * message that parses is formatted and sent both to the output logger and to
 * System.Diagnostics.Trace, and its execution progress goes to an optional callback. Texts at
 * selected levels can also be kept for later retrieval. Dispose detaches the listener but does not
 * dispose the process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Logs;
using UiPath.WorkflowProcessor.Common.Logging;
using UiPath.ActivityCompiler.Properties;
using UiPath.WorkflowProcessor.Common.Services;
using ActivitiesLogLevel = UiPath.Models.LogLevel;

namespace UiPath.WorkflowProcessor.Common.Services
{
    public sealed class WorkflowProcessorProcessExecutionContext : IDisposable
    {
        private readonly IOutputLoggerService _outputLogger;
        /// <summary>
        /// Optional callback; may be null, and is then skipped.
        /// </summary>
        private readonly Action<double?> _onProgressChanged;
        private bool _isDisposed;
        /// <summary>
        /// Locked on every access, because output events can arrive on a different thread from the
        /// caller of RetrieveMessageBackup.
        /// </summary>
        private readonly List<string> _messageBackup = new();
        /// <summary>
        /// Empty until ActivateMessageBackup is called, so by default no message text is kept.
        /// </summary>
        private ActivitiesLogLevel[] _backupLogLevels = Array.Empty<ActivitiesLogLevel>();

        public Process Process { get; private set; }

        public bool IsCancelled { get; set; }

        public WorkflowProcessorProcessExecutionContext(Process process, IOutputLoggerService outputLogger,
            Action<double?> onProgressChanged = null)
        {
            _outputLogger = outputLogger;
            _onProgressChanged = onProgressChanged;
            IsCancelled = false;
            Process = process;
            // Attached here and removed in Dispose; the caller still controls starting the process
            // and reading its output.
            Process.OutputDataReceived += Process_OutputDataReceived;
        }

        /// <summary>
        /// Deserializes one output line as UTF-8 JSON. Any failure, such as a plain-text line,
        /// returns null, so the caller silently drops that line.
        /// </summary>
        private WorkflowProcessorTraceMessage ParseMessage(string data)
        {
            WorkflowProcessorTraceMessage message = null;

            try
            {
                using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(data)))
                {
                    var serializer = new DataContractJsonSerializer(typeof(WorkflowProcessorTraceMessage));
                    message = serializer.ReadObject(ms) as WorkflowProcessorTraceMessage;
                    ms.Close();
                }
            }
            catch
            {
                return null;
            }

            return message;
        }

        /// <summary>
        /// Information, and any other event type such as Start or Stop, maps to Info.
        /// </summary>
        private ActivitiesLogLevel GetLogLevel(TraceEventType eventType)
        {
            switch (eventType)
            {
                case TraceEventType.Error:
                    return ActivitiesLogLevel.Error;
                case TraceEventType.Warning:
                    return ActivitiesLogLevel.Warn;
                case TraceEventType.Verbose:
                    return ActivitiesLogLevel.Trace;
                case TraceEventType.Critical:
                    return ActivitiesLogLevel.Fatal;
                case TraceEventType.Information:
                default:
                    return ActivitiesLogLevel.Info;
            }
        }

        /// <summary>
        /// Example: Category "Build", Message "Done" and DurationMs 12 give "Build: Done (12 "
        /// followed by the resource's short milliseconds text and ")". An empty Message leaves the
        /// text empty, so nothing is logged, but the progress is still reported.
        /// </summary>
        private void Process_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.Data)) return;
            string message = string.Empty;
            string rawMessageText = string.Empty;
            var traceMessage = ParseMessage(e.Data);
            if (traceMessage == null) return;

            if (!string.IsNullOrEmpty(traceMessage.Message))
            {
                rawMessageText = message = traceMessage.Message;

                if (!string.IsNullOrEmpty(traceMessage.Category)) rawMessageText = traceMessage.Category + ": " + message;

                if (traceMessage.DurationMs != null)
                    rawMessageText = $"{rawMessageText} ({traceMessage.DurationMs.Value} {Resources.TextMessageFormatter_Milliseconds_ShortForm})";
            }

            var loglevel = GetLogLevel(traceMessage.EventType);
            LogMessage(rawMessageText, loglevel);

            _onProgressChanged?.Invoke(traceMessage.ExecutionProgress);
        }

        /// <summary>
        /// The backup is filled first, then the output logger, then Trace. A level outside the
        /// switch throws only after the output logger has received the message. Off messages reach
        /// the output logger but not Trace.
        /// </summary>
        private void LogMessage(string message, ActivitiesLogLevel loglevel)
        {
            if (string.IsNullOrEmpty(message)) return;

            if (_backupLogLevels.Contains(loglevel))
                lock (_messageBackup) _messageBackup.Add(message);

            _outputLogger.Log(new LogEventArgs(DateTime.Now, message, loglevel));

            switch (loglevel)
            {
                case ActivitiesLogLevel.Off:
                    break;
                case ActivitiesLogLevel.Trace:
                case ActivitiesLogLevel.Debug:
                        Trace.TraceInformation(message);
                        break;
                case ActivitiesLogLevel.Info:
                        Trace.TraceInformation(message);
                        break;
                case ActivitiesLogLevel.Warn:
                        Trace.TraceWarning(message);
                        break;
                case ActivitiesLogLevel.Error:
                case ActivitiesLogLevel.Fatal:
                        Trace.TraceError(message);
                        break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// From now on keeps the text of every message of one of these levels, for RetrieveMessageBackup.
        /// </summary>
        public void ActivateMessageBackup(ActivitiesLogLevel[] logLevels) => _backupLogLevels = logLevels ?? Array.Empty<ActivitiesLogLevel>();

        /// <summary>
        /// Returns a copy, so callers can enumerate it while new messages are still being added.
        /// </summary>
        public IEnumerable<string> RetrieveMessageBackup()
        {
            lock (_messageBackup) return _messageBackup.ToArray();
        }

        public void Dispose()
        {
            // Repeated calls do nothing; messages already kept remain retrievable after disposal.
            if (_isDisposed) return;

            if (Process != null)
            {
                Process.OutputDataReceived -= Process_OutputDataReceived;
                Process = null;
            }

            _isDisposed = true;
        }
    }
}
