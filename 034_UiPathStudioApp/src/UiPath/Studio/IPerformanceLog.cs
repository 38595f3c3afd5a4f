using System;
using System.Runtime.CompilerServices;
using UiPath.Studio.Analytics.Contracts;
using UiPath.Studio.App.Analytics;

namespace UiPath.Studio;

public interface IPerformanceLog
{
    /// <summary>
    ///     Begins the interval and sets the session start timestamp to now if it has not been set previously
    /// </summary>
    void Begin(string logName);

    /// <summary>
    ///     Ends the interval, logs and resets
    /// </summary>
    void End(string logName, ITelemetryProvider telemetryProvider = null, [CallerMemberName] string name = "");

    /// <summary>
    ///     Tracks an interval with begin and end event names, derived from the method name if not supplied
    /// </summary>
    IDisposable TrackInterval(string activityName = null, [CallerMemberName] string methodName = "", bool isDetailedLogging = false);

    /// <summary>
    ///     Adds a generic event. If name is not supplied then it will be derived from the method
    /// </summary>
    void AddEvent(string details = null, bool setDuration = false, [CallerMemberName] string name = "",
        PerformanceEntryType type = PerformanceEntryType.Other);

    void AddText(string perfLogs);

    /// <summary>
    ///     Resets timestamp to now, and clears the session log
    /// </summary>
    void Reset();

    void Pause();
    void Resume();
    /// <summary>
    ///     Returns the formatted session log as a string
    /// </summary>
    string GetFormattedLog(string logName);
}
