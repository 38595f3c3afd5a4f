/*
 * Records one-off custom events as activities on a source and ends them at once. One overload
 * takes a parent id string and a trace state; the other takes a parent context. Both hand their
 * arguments to TrackCustomEventInternal.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace UiPath.OpenTelemetry
{
    public static partial class ActivitySourceExtensions
    {
        public static void TrackCustomEvent(
            this ActivitySource activitySource,
            string eventName,
            IEnumerable<KeyValuePair<string, object?>>? tags = null,
            DateTimeOffset timestamp = default,
            string? parentId = null,
            string? traceState = null
        )
        {
            // The using declaration disposes the activity when the method returns, which stops it,
            // so the event is ended as soon as it is recorded.
            using var activity = activitySource.TrackCustomEventInternal(
                eventName,
                tags!,
                parentId,
                default,
                timestamp
            );
            // A null trace state leaves the activity's own trace state as it is; any other value
            // is set before the activity is disposed.
            if (traceState != null)
            {
                activity.TraceStateString = traceState;
            }
        }

        public static void TrackCustomEvent(
            this ActivitySource activitySource,
            string eventName,
            ActivityContext parentContext,
            IEnumerable<KeyValuePair<string, object?>>? tags = null,
            DateTimeOffset timestamp = default
        )
        {
            using var activity = activitySource.TrackCustomEventInternal(
                eventName,
                tags,
                default,
                parentContext,
                timestamp
            );
        }
    }
}
