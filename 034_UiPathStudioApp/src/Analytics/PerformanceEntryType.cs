/*
 * Kinds of performance log entries: generic, interval begin, interval end, session finish.
 */
namespace UiPath.Studio.App.Analytics;

public enum PerformanceEntryType
{
    Other,
    Begin,
    End,
    Finish
}
