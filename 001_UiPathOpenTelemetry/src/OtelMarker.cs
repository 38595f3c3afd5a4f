/*
 * Tags an activity with a custom property and later checks for it, which records whether
 * OpenTelemetry processing already handled that activity.
 */
using System.Diagnostics;

namespace UiPath.OpenTelemetry;

internal static class OtelMarker
{
    private const string OpenTelemetryMarkerTag = "_UiPath.OpenTelemetry.ProcessorMark";

    internal static void MarkAsProcessedByOpenTelemetry(this Activity? activity)
    {
        activity?.SetCustomProperty(OpenTelemetryMarkerTag, OpenTelemetryMarkerTag);
    }

    internal static bool WasProccessedByOpenTelemetry(this Activity? activity)
    {
        // A null activity counts as not processed.
        return activity?.GetCustomProperty(OpenTelemetryMarkerTag) is not null;
    }
}
