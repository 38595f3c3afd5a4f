/*
 * Entry point that creates a tracer provider builder listening to every source the wildcard name
 * matches. It adds a start callback that marks activities from this library's own sources, then
 * applies the caller's configuration and hands the builder to a host that builds it.
 */
using System;
using System.Diagnostics;
using OpenTelemetry;
using OpenTelemetry.Trace;
using UiPath.OpenTelemetry.Contracts;

namespace UiPath.OpenTelemetry
{
    public static class ActivityTracer
    {
        private static readonly string AllActivitySourcesMatcher =
            ManagedSources.GetActivitySourceName("*");

        /// <summary>
        /// The name produced for an empty source name serves as a prefix that every managed source
        /// name shares.
        /// </summary>
        private static readonly string ManagedSourcePrefix = ManagedSources.GetActivitySourceName(
            ""
        );

        public class Options
        {
            /// <summary>
            /// The worker waits up to 10 seconds before processing, unless a flush, a shutdown or a
            /// full queue ends the wait sooner.
            /// </summary>
            public TimeSpan BackgroundProcessingInitialDelay { get; set; } =
                TimeSpan.FromMilliseconds(10000);
            /// <summary>
            /// Up to this many items wait in the queue before producers block.
            /// </summary>
            public int Capacity { get; set; } = 1000;
        }

        public static IActivityTracerHost Start(
            Action<TracerProviderBuilder>? configureBuilder = null
        )
        {
            var builder = Sdk.CreateTracerProviderBuilder();
            builder
                .AddSource(
                    AllActivitySourcesMatcher // All sources for now (we need TrackCustomEvent)
                )
                .AddActivityStartProcessor(static activity =>
                {
                    MarkManagedSources(activity);
                });

            // The caller's configuration is applied before the host is constructed. Its service
            // registrations therefore precede the host's defaults, and TryAddSingleton keeps the
            // caller's options.
            configureBuilder?.Invoke(builder);
            return new ActivityTracerHost(builder);

            static void MarkManagedSources(Activity activity)
            {
                // The comparison is ordinal, so a source name that differs only in case is not
                // marked.
                if (activity.Source.Name.StartsWith(ManagedSourcePrefix, StringComparison.Ordinal))
                {
                    OtelMarker.MarkAsProcessedByOpenTelemetry(activity);
                }
            }
        }
    }
}
