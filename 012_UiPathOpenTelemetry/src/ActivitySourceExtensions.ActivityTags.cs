/*
 * Reads and writes the activity tags this library relies on: service name, service instance, the
 * full HTTP URL and an environment object. It also sorts activities into outgoing HTTP requests
 * and custom events. The setters return the same activity so calls can be chained.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UiPath.OpenTelemetry.Contracts;

namespace UiPath.OpenTelemetry
{
    public static partial class ActivitySourceExtensions
    {
        public static Uri? GetHttpUriOrDefault(this Activity activity)
        {
            // The url.full tag may hold either a Uri object or something whose text is a URL, so
            // both forms are accepted.
            var url = activity.GetTagItem("url.full");
            if (url is Uri uri)
            {
                return uri;
            }

            return Uri.TryCreate(url?.ToString(), UriKind.Absolute, out uri) ? uri : null;
        }

        public static Activity SetServiceName(this Activity activity, string? value)
        {
            return activity.SetTag("service.name", value);
        }

        public static Activity SetServiceInstance(this Activity activity, string? value)
        {
            return activity.SetTag("service.instance.id", value);
        }

        /// <summary>
        /// Each entry is applied with Activity.SetTag, so an entry with a null value removes that
        /// tag rather than storing null.
        /// </summary>
        public static Activity SetTags(
            this Activity activity,
            Dictionary<string, object?>? tags
        )
        {
            // Null tags leave the activity unchanged.
            if (tags == null)
            {
                return activity;
            }

            foreach (KeyValuePair<string, object?> tag in tags)
            {
                activity.SetTag(tag.Key, tag.Value);
            }

            return activity;
        }

        public static Activity AddEnvironmentContext(this Activity activity)
        {
            // The environment object itself is stored as the tag value, not its text.
            return activity.SetTag("Environment", TelemetryEnvironmentInfo.Instance);
        }

        public static string? GetServiceNameOrDefault(this Activity activity)
        {
            return activity.GetTagItem("service.name")?.ToString();
        }

        public static string? GetServiceInstanceOrDefault(this Activity activity)
        {
            return activity.GetTagItem("service.instance.id")?.ToString();
        }

        internal static bool IsHttpRequest(this Activity activity)
        {
            // Matching is by suffix and ignores case, so an operation named
            // "System.Net.Http.HttpRequestOut" counts as an HTTP request.
            return activity.OperationName.EndsWith(
                "HttpRequestOut",
                StringComparison.OrdinalIgnoreCase
            );
        }

        /// <summary>
        /// Whether this <see cref="Activity"/> corresponds to an application level custom event.
        ///
        /// Such events are not used to model a sub-processing step,
        /// rather they are used to record significant events.
        /// </summary>
        public static bool IsCustomEvent(this Activity activity)
        {
            // Any non-null value stored under this custom property key marks the activity; the
            // value itself is never inspected.
            return activity.GetCustomProperty("__UiPath.OpenTelemetry:IsCustomEventTag")
                != null;
        }
    }
}
