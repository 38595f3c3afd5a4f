/*
 * Starts an internal-kind activity to stand for a custom event, marks it with a private custom
 * property, and copies any given tags onto it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace UiPath.OpenTelemetry;

internal static class ActivitySourceExtensionsInternal
{
    private const string IsCustomEventTag = "__UiPath.OpenTelemetry:IsCustomEventTag";

    internal static Activity? TrackCustomEventInternal(
        this ActivitySource activitySource,
        string eventName,
        IEnumerable<KeyValuePair<string, object?>>? tags,
        string? parentId = null,
        ActivityContext parentContext = default,
        DateTimeOffset timestamp = default)
    {
        // A non-default parent context wins; with the default context, the optional parentId
        // string picks the parent instead.
        var result = parentContext != default
            ? activitySource.StartActivity(eventName, kind: ActivityKind.Internal, parentContext: parentContext, startTime: timestamp)
            : activitySource.StartActivity(eventName, parentId: parentId, kind: ActivityKind.Internal, startTime: timestamp);

        if (result == null)
        {
            // StartActivity gives null when nothing listens to or samples this source, so no
            // marker or tags are applied.
            return result;
        }

        result.SetCustomProperty(IsCustomEventTag, "true");
        if (tags != null)
        {
            foreach (var tag in tags)
            {
                result.SetTag(tag.Key, tag.Value);
            }
        }

        return result;
    }
}
