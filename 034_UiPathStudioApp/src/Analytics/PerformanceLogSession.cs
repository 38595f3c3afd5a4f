/*
 * Records timestamped performance entries for one named session and turns them into a telemetry
 * event and a text table. Times come from the shared TimestampSource in milliseconds, relative to
 * a start timestamp that is set on first use. AddEvent and TrackInterval add entries, while Pause
 * and Resume shift both the session duration and any open intervals. Finish writes a closing
 * entry, sends the output and then resets. Entries go into a concurrent bag without locking; the
 * open-interval set, the free text and Reset's reassignments go through one lock.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using TelemetryClient.Contracts.Attributes;
using TelemetryClient.Contracts.Model;
using TelemetryClient.Util;
using UiPath.Studio.Analytics.Contracts;
using TelemetryHelpers = UiPath.Studio.Shared.Analytics.TelemetryHelpers;
using UiPath.Studio.App.Dispose;
using UiPath.Service.Api;

namespace UiPath.Studio.App.Analytics;

public sealed class PerformanceLogSession : TelemetryEvent, IPerformanceLogSession
{
    /// <summary>
    /// Minimum widths of the six columns, in FormatHeader's order; Events widens a copy and never
    /// this array.
    /// </summary>
    private readonly int[] MIN_FORMAT_FIELD_LENGTHS = { 20, 10, 10, 10, 30, 30 };
    private readonly object _sync = new();
    private StringBuilder _text = new();
    private HashSet<PerformanceEntry> _activeTrackedIntervals = new();

    private ConcurrentBag<PerformanceEntry> _events = new();

    /// <summary>
    /// Total milliseconds paused since the last Reset, subtracted when Duration is computed.
    /// </summary>
    private double _pauseDuration;
    private double? _pauseTimestamp;
    /// <summary>
    /// Absolute stopwatch time of the session start; null until the first AddEvent, TrackInterval
    /// or Finish triggers Reset.
    /// </summary>
    private double? _startTimestamp;

    public PerformanceLogSession(string name) : base(name, TelemetryHelpers.StudioContainerName)
    {
    }

    [TelemetryProperty]
    public string Events
    {
        get
        {
            var b = new StringBuilder();

            // Widths grow to each entry's longest field; for example, a 45-character name widens
            // column 4 from 30 to 45.
            var lengths = (int[])MIN_FORMAT_FIELD_LENGTHS.Clone();
            _events.ForEach(e =>
            {
                var fieldStringLengths = e.GetFieldStringLengths();
                for (var i = 0; i < lengths.Length; i++)
                {
                    lengths[i] = Math.Max(lengths[i], fieldStringLengths[i]);
                }
            });

            b.AppendLine(FormatHeader(lengths));

            // Ties on time of day fall back to enum order, so Begin sorts before End and End
            // before Finish.
            b.AppendLine(string.Join(Environment.NewLine,
                _events.OrderBy(e => e.TimeOfDay).ThenBy(e => e.Type)
                    .Select(e => e.ToFormattedString(lengths))));

            // Text from AddText follows the table as one block, with no separator between the
            // appended pieces.
            if (_text.Length > 0)
            {
                b.AppendLine(_text.ToString());
            }

            return b.ToString();
        }
    }

    [TelemetryProperty]
    public double? Duration { get; private set; }

    public PerformanceEntry AddEvent(string details = null, bool setDuration = false,
        [CallerMemberName] string name = "", PerformanceEntryType type = PerformanceEntryType.Other)
    {
        ResetOnFirstUse();

        // Milliseconds since session start; ResetOnFirstUse above guarantees that _startTimestamp
        // has a value.
        var timestamp = TimestampSource.Instance.GetTimestamp() - _startTimestamp.Value;

        var evt = new PerformanceEntry
        {
            Name = name,
            Details = details ?? string.Empty,
            Timestamp = timestamp,
            TimeOfDay = DateTime.Now.TimeOfDay,
            ThreadId = Thread.CurrentThread.ManagedThreadId,
            Type = type
        };
        _events.Add(evt);

        if (setDuration)
        {
            UpdateDuration(evt);
        }

        return evt;
    }

    public void Reset()
    {
        lock (_sync)
        {
            Duration = null;
            _startTimestamp = TimestampSource.Instance.GetTimestamp();
            _pauseTimestamp = null;
            _pauseDuration = 0;
            // New collections replace the old ones, so an interval begun before a Reset is no
            // longer in the active set and its later Remove finds nothing.
            _events = new ConcurrentBag<PerformanceEntry>();
            _activeTrackedIntervals = new HashSet<PerformanceEntry>();
            if (_text.Length > 0)
            {
                _text = new StringBuilder();
            }
        }
    }

    public void Pause()
    {
        _pauseTimestamp = TimestampSource.Instance.GetTimestamp();
        lock (_sync)
        {
            _activeTrackedIntervals.ForEach(beginEvent => beginEvent.Pause(_pauseTimestamp.Value));
        }
    }

    public void Resume()
    {
        var timestamp = TimestampSource.Instance.GetTimestamp();
        // Requires a Pause since the last Reset; otherwise _pauseTimestamp is null and Value
        // throws InvalidOperationException.
        _pauseDuration += timestamp - _pauseTimestamp.Value;
        lock (_sync)
        {
            _activeTrackedIntervals.ForEach(beginEvent => beginEvent.Resume(timestamp));
        }
    }

    public void Finish(ITelemetryProvider telemetryProvider = null, [CallerMemberName] string name = "")
    {
        // The closing entry is added only when no earlier entry set Duration; that entry's time
        // minus pauses becomes Duration.
        if (!Duration.HasValue)
        {
            AddEvent(name: "[Finish] " + name, type: PerformanceEntryType.Finish, setDuration: true);
        }

        if (PerformanceLogHelpers.EnableOutputToTelemetry && telemetryProvider is not null)
        {
            // Extended providers receive the whole event, whose telemetry properties are Duration
            // and Events; other providers get those two values by name.
            if (telemetryProvider is ITelemetryProviderExtended telemetryProviderExtended && this is TelemetryEvent telemetryEvent)
            {
                telemetryProviderExtended.TrackEvent(telemetryEvent);
            }
            else
            {
                telemetryProvider.FireEvent(
                    Name,
                    ("Duration", Duration),
                    ("Events", Events));
            }
        }

        if (PerformanceLogHelpers.EnableOutputToLog)
        {
            Trace.TraceWarning(GetFormattedLog());
        }

        // Reset runs last because Events and Duration are read for output above; afterwards the
        // session starts a fresh log.
        Reset();
    }

    public IDisposable TrackInterval(string details = null, [CallerMemberName] string name = "",
        bool isDetailedLogging = false)
    {
        // Detailed intervals produce no entries at all while detailed logging is off.
        if (isDetailedLogging && !PerformanceLogHelpers.EnableDetailedOutputToLog)
        {
            return DisposableAction.Empty;
        }

        ResetOnFirstUse();
        var refTimestamp = _startTimestamp;

        // Capture the begin event in a closure to link end and begin events.
        var begin = AddEvent(details, false, "[Begin] " + name, PerformanceEntryType.Begin);
        lock (_sync)
        {
            _activeTrackedIntervals.Add(begin);
        }

        return new DisposableAction(() =>
        {
            // If Reset ran after the begin entry, end times are relative to the new start, and
            // adding the start difference brings them back to the begin entry's base. For example:
            // start at 1000, begin at 1500 (500), Reset at 3000 and end at 3200 (200) give an
            // offset of 2000, an end of 2200 and a duration of 1700.
            var timestampOffset = _startTimestamp - refTimestamp;

            var end = AddEvent(name: "[ End ] " + name, type: PerformanceEntryType.End);
            var endTimestamp = end.Timestamp + timestampOffset;
            var beginTimestamp = begin.Timestamp;
            var durationWithoutPause = endTimestamp - beginTimestamp;
            // Pause time that the begin entry gathered while it was open is subtracted from the
            // elapsed time.
            var pauseDuration = begin.PauseDuration;

            end.Duration = durationWithoutPause - pauseDuration;
            lock (_sync)
            {
                _activeTrackedIntervals.Remove(begin);
            }
        });
    }

    public void AddText(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return;
        }

        lock (_sync)
        {
            _text.Append(text);
        }
    }

    public string GetFormattedLog()
    {
        var b = new StringBuilder();

        b.AppendLine();
        // Duration is null until some entry sets it, so this line then prints an empty value
        // before " s".
        b.AppendLine(Name + ": " + Duration + " s");
        b.AppendLine(Events);

        return b.ToString();
    }

    private static string FormatHeader(int[] fieldLengths)
    {
        return $"{"TimeOfDay".PadRight(fieldLengths[0])}\t{"ThreadId".PadRight(fieldLengths[1])}\t{"Timestamp".PadRight(fieldLengths[2])}\t{"Duration".PadRight(fieldLengths[3])}\t{"Name".PadRight(fieldLengths[4])}\t{"Details".PadRight(fieldLengths[5])}";
    }

    /// <summary>
    ///     Ensures the log and timestamps are reset before the first use.
    /// </summary>
    private void ResetOnFirstUse()
    {
        lock (_sync)
        {
            if (!_startTimestamp.HasValue)
            {
                // Reset takes _sync again; lock is re-entrant on the same thread, so this cannot
                // deadlock.
                Reset();
            }
        }
    }

    private void UpdateDuration(PerformanceEntry entry)
    {
        // Converts milliseconds minus pauses to seconds; for example, an entry at 5300 ms with 800
        // ms paused gives 4.5.
        Duration = TimeSpan.FromMilliseconds(entry.Timestamp - _pauseDuration).TotalSeconds;
    }

    /// <summary>
    /// Explicit implementation that returns the base class Name.
    /// </summary>
    string IPerformanceLogSession.Name => this.Name;
}
