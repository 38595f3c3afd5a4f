/*
 * Builder extensions that connect callbacks, exporters and options to the tracer provider. Start
 * and stop callbacks added here run synchronously as regular processors. Exporters and background
 * stop callbacks are instead registered as services that the background processor collects, so
 * they run on its worker thread. Options are supplied through a factory that replaces the default
 * registration.
 */
using System;
using System.Diagnostics;
using Microsoft.Extensions.DependencyInjection;
using OpenTelemetry;
using OpenTelemetry.Trace;
using UiPath.OpenTelemetry.Contracts;

namespace UiPath.OpenTelemetry
{
    public static class TraceProviderBuilderExtensions
    {
        /// <summary>
        /// Adds an activity start processor to the tracer provider builder.
        /// </summary>
        /// <param name="builder">The tracer provider builder to add the processor to.</param>
        /// <param name="onActivityStarted">The action to execute when an activity is started.</param>
        /// <returns>The updated tracer provider builder.</returns>
        public static TracerProviderBuilder AddActivityStartProcessor(
            this TracerProviderBuilder builder,
            Action<Activity> onActivityStarted
        )
        {
            // The lambda defers the null check to each call, so a null callback turns into a no-op
            // instead of failing.
            return builder.AddActivityProcessor(
                new() { ActivityStarted = (activity) => onActivityStarted?.Invoke(activity) }
            );
        }

        /// <summary>
        /// Adds an activity stop processor to the tracer provider builder.
        /// </summary>
        /// <param name="builder">The tracer provider builder to add the processor to.</param>
        /// <param name="onActivityStopped">The action to execute when an activity is stopped.</param>
        /// <returns>The updated tracer provider builder.</returns>
        public static TracerProviderBuilder AddActivityStopProcessor(
            this TracerProviderBuilder builder,
            Action<Activity> onActivityStopped
        )
        {
            return builder.AddActivityProcessor(
                new() { ActivityStopped = (activity) => onActivityStopped?.Invoke(activity) }
            );
        }

        public static TracerProviderBuilder AddActivityProcessor(
            this TracerProviderBuilder builder,
            ActivityProcessor activityProcessor
        )
        {
            // This processor is added straight to the provider and runs inline on the thread that
            // starts or stops the activity.
            return builder.AddProcessor(new ActivityProcessorToOtel(activityProcessor));
        }

        /// <summary>
        /// Adds an exporter to the tracer provider builder.
        /// </summary>
        /// <param name="builder">The tracer provider builder to add the exporter to.</param>
        /// <param name="exporter">The exporter to be added.</param>
        /// <returns>The updated tracer provider builder.</returns>
        public static TracerProviderBuilder AddExporter(
            this TracerProviderBuilder builder,
            BaseExporter<Activity> exporter
        )
        {
            // A plain exporter is wrapped in a factory that returns the same instance, so it ends
            // up as a lazy exporter service like every other exporter.
            if (exporter is not LazyInitExporter exporterLazyInit)
            {
                return builder.AddExporter(() => exporter);
            }

            return builder.ConfigureServices(services =>
            {
                // An exporter that is already lazy is registered as it is, with no extra wrapping.
                services.AddSingleton(exporterLazyInit);
            });
        }

        /// <summary>
        /// Adds an exporter to the tracer provider builder.
        /// </summary>
        /// <param name="builder">The tracer provider builder to add the exporter to.</param>
        /// <param name="exporterFactory">The exporter to be added.</param>
        /// <returns>The updated tracer provider builder.</returns>
        public static TracerProviderBuilder AddExporter(
            this TracerProviderBuilder builder,
            Func<BaseExporter<Activity>> exporterFactory
        )
        {
            return builder.ConfigureServices(services =>
            {
                // Every call adds another registration. The background processor receives them all
                // and gives each its own export processor.
                services.AddSingleton(new LazyInitExporter(exporterFactory));
            });
        }

        /// <summary>
        /// Adds an activity stop background processor that will complete the work independently in a background thread.
        /// </summary>
        /// <param name="onStop">The action to execute when an activity is stopped.</param>
        /// <returns>The updated tracer provider builder.</returns>
        public static TracerProviderBuilder AddActivityStopBackgroundProcessor(
            this TracerProviderBuilder builder,
            Action<Activity> onStop
        )
        {
            return builder.ConfigureServices(services =>
            {
                // Each registration adds one more callback. The background processor receives them
                // all and runs them on its worker thread before the exporters.
                services.AddSingleton(new BackgroundProcessor.OnStop(onStop.Invoke));
            });
        }

        /// <summary>
        /// Set custom sptions to configure behavior of the open telemetry tracer.        
        /// </summary>
        /// <param name="tracerOptionsFactory">A factory delegate to create custom <see cref="ActivityTracer.Options"/> during the initialization of <see cref="IServiceProvider"/></param>
        public static TracerProviderBuilder WithActivityTracerOptions(
            this TracerProviderBuilder builder,
            Func<IServiceProvider, ActivityTracer.Options> tracerOptionsFactory
        )
        {
            // The factory runs when the service provider first resolves the options, for example
            // while the background processor is built. If this is called more than once, the last
            // factory wins.
            return builder.ConfigureServices(services =>
            {
                // Force overriding the outcome of TryAddSingleton<ActivityTracer.Options> in ActivityTracerHost constructor
                services.AddSingleton(tracerOptionsFactory);
            });
        }
    }
}
