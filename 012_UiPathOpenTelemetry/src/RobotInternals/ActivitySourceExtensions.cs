/*
 * Adds a public extension method on ActivitySource that forwards every argument unchanged,
 * defaults included, to ActivitySourceExtensionsInternal.TrackCustomEventInternal and returns the
 * Activity it produces.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace UiPath.OpenTelemetry.RobotInternals;

public static class ActivitySourceExtensions
{
    public static Activity StartCustomEventActivity(this ActivitySource activitySource, string eventName, IEnumerable<KeyValuePair<string, object>> tags, string? parentId = null, ActivityContext parentContext = default, DateTimeOffset timestamp = default)
    {
        return ActivitySourceExtensionsInternal.TrackCustomEventInternal(activitySource, eventName, tags, parentId, parentContext, timestamp);
    }
}
