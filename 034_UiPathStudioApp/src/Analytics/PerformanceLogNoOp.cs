/*
 * Implements IPerformanceLog with no effect. Every method returns at once, and GetFormattedLog
 * returns an empty string. TrackInterval hands back a shared disposable whose Dispose does
 * nothing, so callers can keep their using blocks and other calls unchanged when performance
 * logging is turned off.
 */
using System;
using System.Runtime.CompilerServices;
using UiPath.Studio.Analytics.Contracts;

namespace UiPath.Studio.App.Analytics;

public sealed class PerformanceLogNoOp : IPerformanceLog
{
    private static readonly DisposableNoOp _disposableInstance = new();

    public void AddEvent(string details = null, bool setDuration = false, [CallerMemberName] string name = "",
        PerformanceEntryType type = PerformanceEntryType.Other)
    {
    }

    public void AddText(string perfLogs)
    {
    }

    public void Begin(string logName)
    {
    }

    public void End(string logName, ITelemetryProvider telemetryProvider = null, [CallerMemberName] string name = "")
    {
    }

    public string GetFormattedLog(string logName)
    {
        return string.Empty;
    }

    public void Reset()
    {
    }

    public void Pause()
    {
    }

    public void Resume()
    {
    }

    public IDisposable TrackInterval(string details = null, [CallerMemberName] string name = "",
        bool isDetailedLogging = false)
    {
        // The same static instance is returned on every call, so tracking an interval allocates
        // nothing.
        return _disposableInstance;
    }

    private class DisposableNoOp : IDisposable
    {
        public void Dispose()
        {
        }
    }
}
