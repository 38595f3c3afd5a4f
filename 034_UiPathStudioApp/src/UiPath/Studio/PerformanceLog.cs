/*
 * Keeps named performance-log sessions open between Begin and End, and passes every interval,
 * event, text, reset, pause and resume call to all sessions open at that moment. Sessions live in
 * a concurrent dictionary keyed by log name. End removes a session, stores its final formatted
 * text in a second dictionary and then finishes it with the given telemetry provider.
 * GetFormattedLog reads a live session first and falls back to that stored text.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using TelemetryClient.Util;
using UiPath.Studio.Analytics.Contracts;
using UiPath.Studio.App.Analytics;
using UiPath.Studio.Contracts;

namespace UiPath.Studio
{
    public sealed class PerformanceLog : IPerformanceLog
    {
        public void Begin(string logName)
        {
            // GetOrAdd keeps an existing session, so a second Begin with the same name neither
            // restarts nor replaces it.
            _sessions.GetOrAdd(logName, key => new PerformanceLogSession(key));
        }

        public void End(string logName, ITelemetryProvider telemetryProvider = null, [CallerMemberName] string name = "")
        {
            // An End for a name that was never begun, or was already ended, does nothing.
            if (_sessions.TryRemove(logName, out var session))
            {
                var content = session.GetFormattedLog();
                // The text is captured before Finish and overwrites any earlier text under the
                // same name, so repeated runs keep only the latest.
                _formattedLogs.AddOrUpdate(logName, content, (key, _) => content);
                session.Finish(telemetryProvider, name);
            }
        }

        public string GetFormattedLog(string logName)
        {
            if (_sessions.TryGetValue(logName, out var session))
            {
                return session.GetFormattedLog();
            }
            if (_formattedLogs.TryGetValue(logName, out var content))
            {
                return content;
            }
            // Unknown names give an empty string rather than null.
            return string.Empty;
        }

        public IDisposable TrackInterval(string details = null, [CallerMemberName] string name = "", bool isDetailedLogging = false)
        {
            var result = new LogDisposable();
            // The returned object bundles one interval per session open now; sessions begun later
            // are not tracked, and disposing the object ends the interval in each session.
            _sessions.ForEach(pair => result.Add(pair.Value.TrackInterval(details, name, isDetailedLogging)));
            return result;
        }

        public void AddEvent(string details = null, bool setDuration = false, [CallerMemberName] string name = "", PerformanceEntryType type = PerformanceEntryType.Other)
        {
            _sessions.ForEach(pair => pair.Value.AddEvent(details, setDuration, name, type));
        }

        public void AddText(string perfLogs)
        {
            _sessions.ForEach(pair => pair.Value.AddText(perfLogs));
        }

        public void Reset()
        {
            _sessions.ForEach(pair => pair.Value.Reset());
        }

        public void Pause()
        {
            _sessions.ForEach(pair => pair.Value.Pause());
        }

        public void Resume()
        {
            _sessions.ForEach(pair => pair.Value.Resume());
        }

        private readonly ConcurrentDictionary<string, PerformanceLogSession> _sessions = new ConcurrentDictionary<string, PerformanceLogSession>();
        private readonly ConcurrentDictionary<string, string> _formattedLogs = new ConcurrentDictionary<string, string>();

        private class LogDisposable : IDisposable
        {
            public void Add(IDisposable disposable)
            {
                _disposables.Add(disposable);
            }

            private List<IDisposable> _disposables = new List<IDisposable>();

            public void Dispose()
            {
                _disposables.ForEach(disposable => disposable.Dispose());
            }
        }
    }
}
