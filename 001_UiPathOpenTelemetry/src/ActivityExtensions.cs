/*
 * Sets or clears only the Recorded trace flag on an activity, leaving its other flags as they
 * were.
 */
using System.Diagnostics;

namespace UiPath.OpenTelemetry;

public static class ActivityExtensions
{
    public static void SetRecordedFlag(this Activity activity)
    {
        activity.ActivityTraceFlags |= ActivityTraceFlags.Recorded;
    }

    public static void UnsetRecordedFlag(this Activity activity)
    {
        // Clearing uses a bitwise AND with the inverted Recorded bit.
        activity.ActivityTraceFlags &= ~ActivityTraceFlags.Recorded;
    }
}
