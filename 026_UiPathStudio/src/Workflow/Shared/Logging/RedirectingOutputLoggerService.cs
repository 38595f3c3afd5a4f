/*
 * Relays log requests to listeners: one registered callback plus the `LogRaised`, `ClearRaised`
 * and `SourceChanged` events, with no buffering of its own.
 */
using UiPath.Studio.Contracts.Logs;

namespace UiPath.Studio.Workflow.Shared.Logging
{
    public sealed class RedirectingOutputLoggerService : IRedirectingOutputLoggerService
    {
        private Action<LogEventArgs> _logEvent;

        public event EventHandler<LogEventArgs> LogRaised;
        public event EventHandler<LogSourceEventArgs> ClearRaised;
        public event EventHandler<LogSourceEventArgs> SourceChanged;

        /// <summary>
        /// The callback runs before event subscribers; if it throws, the event is not raised.
        /// </summary>
        public void Log(LogEventArgs logEventArgs)
        {
            _logEvent?.Invoke(logEventArgs);
            LogRaised?.Invoke(this, logEventArgs);
        }

        public void RegisterLogEventCallback(Action<LogEventArgs> logEvent)
        {
            // Replaces any earlier callback, and passing null stops callback delivery.
            _logEvent = logEvent;
        }

        public void Clear(LogEventSource? source = null)
        {
            ClearRaised?.Invoke(this, new LogSourceEventArgs(source));
        }

        public void ChangeSource(LogEventSource? source = null)
        {
            SourceChanged?.Invoke(this, new LogSourceEventArgs(source));
        }
    }
}
