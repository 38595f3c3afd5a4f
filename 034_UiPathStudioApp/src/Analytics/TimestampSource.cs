/*
 * A lazily created shared instance whose stopwatch starts on construction; timestamps are whole
 * milliseconds elapsed since then, returned as double.
 */
#nullable enable
namespace UiPath.Studio.App.Analytics;

using System;
using System.Diagnostics;

public sealed class TimestampSource
{
    public TimestampSource()
    {
        _sw.Start();
    }

    static Lazy<TimestampSource> _instance = new(() => new TimestampSource());

    public static TimestampSource Instance => _instance.Value;

    public double GetTimestamp() => _sw.ElapsedMilliseconds;

    private readonly Stopwatch _sw = new();
}
