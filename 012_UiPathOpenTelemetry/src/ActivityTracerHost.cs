/*
 * Owns the tracer provider built from the caller's builder. It adds a background processor and
 * default tracer options to the builder's services and builds the provider at once. Shutdown and
 * flush run on the thread pool, so a slow synchronous provider call does not block the caller's
 * thread. Shutdown errors go to Trace instead of being thrown.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using OpenTelemetry;
using OpenTelemetry.Trace;

namespace UiPath.OpenTelemetry
{
    internal sealed class ActivityTracerHost : IActivityTracerHost
    {
        /// <summary>
        /// This is used both here and by the background processor's Dispose as the default shutdown
        /// budget.
        /// </summary>
        public static readonly TimeSpan DefaultShutdownTimeout = TimeSpan.FromSeconds(5);
        private readonly TracerProvider _tracerProvider;

        public ActivityTracerHost(TracerProviderBuilder builder)
        {
            Builder = builder;

            builder.ConfigureServices(services =>
            {
                services.AddSingleton<BackgroundProcessor>();
                // TryAddSingleton registers the default options only when no options registration
                // exists yet. A factory added through WithActivityTracerOptions in the caller's
                // configuration therefore wins.
                services.TryAddSingleton<ActivityTracer.Options>();
            });
            // The processor is resolved from the provider's own services, so it receives the stop
            // callbacks, lazy exporters and options registered there.
            builder.AddProcessor(sp => sp.GetRequiredService<BackgroundProcessor>());
            // Building happens in the constructor, so all configuration must already be on the
            // builder when the host is created.
            _tracerProvider = builder.Build();
        }

        public TracerProviderBuilder Builder { get; }

        private void Shutdown(TimeSpan timeout)
        {
            try
            {
                // The timeout is truncated to whole milliseconds: 5 seconds becomes 5000. Dispose
                // runs only after Shutdown returns, even when shutdown reports a timeout.
                _tracerProvider.Shutdown((int)timeout.TotalMilliseconds);
                _tracerProvider.Dispose();
            }
            catch (Exception ex)
            {
                ex.Trace();
            }
        }

        public ValueTask DisposeAsync()
        {
            return DisposeAsync(DefaultShutdownTimeout);
        }

        public async ValueTask DisposeAsync(TimeSpan timeout)
        {
            // mitigation to prevent any blocking synchronous code in the background thread
            await Task.Run(() => Shutdown(timeout)).ConfigureAwait(false);
        }

        public async Task<bool> ForceFlush(TimeSpan timeout)
        {
            // The result is the provider's flush result: false when the flush does not finish
            // within the timeout.
            return await Task.Run(() => _tracerProvider.ForceFlush((int)timeout.TotalMilliseconds))
                .ConfigureAwait(false);
        }
    }
}
