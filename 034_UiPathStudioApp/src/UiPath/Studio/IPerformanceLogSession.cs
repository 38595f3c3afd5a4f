/*
 * A named performance session: timed entries, free text, intervals returned as disposables, pause
 * and resume, a formatted log, and Finish for output.
 */
using System;
using System.Collections.Concurrent;
using UiPath.Studio.App.Analytics;
using System.Runtime.CompilerServices;
using UiPath.Studio.Analytics.Contracts;

namespace UiPath.Studio;

public interface IPerformanceLogSession
{
    double? Duration { get; }
    string Name { get; }
    string Events { get; }
    PerformanceEntry AddEvent(string details = null, bool setDuration = false, [CallerMemberName] string name = "",
        PerformanceEntryType type = PerformanceEntryType.Other);
    void AddText(string perfLogs);
    void Reset();
    IDisposable TrackInterval(string details = null, [CallerMemberName] string name = "", bool isDetailedLogging = false);
    string GetFormattedLog();
    /// <summary>
    /// Finish takes an optional telemetry provider; the caller's member name is filled in
    /// automatically.
    /// </summary>
    void Finish(ITelemetryProvider telemetryProvider = null, [CallerMemberName] string name = "");
    void Pause();
    void Resume();
}
