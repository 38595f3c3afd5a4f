/*
 * Accepts every telemetry call and does nothing with it: each member returns nothing, false, null,
 * itself or an empty collection. The context builder methods return this same instance, so a chain
 * of builder calls stays on the no-op object and Build ends it with no properties.
 */
using System.Collections.Generic;
using TelemetryClient.Contracts;
using TelemetryClient.Contracts.Model;
using UiPath.Shared;
using UiPath.Studio.Analytics.Contracts;

namespace UiPath.Studio.Analytics
{
    /// <summary>
    /// The telemetry provider of the standalone tools (analyzer, packager): disabled, it sends nothing.
    /// </summary>
    public sealed class NoOpTelemetryProvider : ITelemetryProviderExtended, IAnalyticsContextBuilder
    {
        public bool IsEnabled => false;

        /// <summary>
        /// Null, so code reading TelemetryClient must check it before use.
        /// </summary>
        public ITelemetryClient TelemetryClient => null;

        /// <summary>
        /// The empty accessors drop every subscriber, so no handler is kept or raised.
        /// </summary>
        public event AsyncEventHandler<TelemetryReconfigOptions> ProviderConfigChanged { add { } remove { } }

        public void Configure(TelemetryOptions telemetryOptions)
        {
        }

        public void FireEvent(string eventName, params (string key, object value)[] objects)
        {
        }

        public void FireEvent(string eventName, IReadOnlyCollection<(string key, object value)> objects)
        {
        }

        public void FireEvent(string eventName, IReadOnlyCollection<(string key, object value, bool useEventProperties)> objects)
        {
        }

        public IAnalyticsContextBuilder GetContextBuilder() => this;

        public IAnalyticsContextBuilder WithOrchestratorProperties() => this;

        /// <summary>
        /// An empty collection rather than null, so callers can enumerate it directly.
        /// </summary>
        public IReadOnlyCollection<(string, object)> Build() => [];

        /// <summary>No operation is started: callers dispose the null with <c>using</c>.</summary>
        public IOperation StartOperation(TelemetryOperation telemetryOperation) => null;

        public void TrackEvent(TelemetryEvent telemetryEvent)
        {
        }

        public TelemetryReconfigOptions GetProviderConfig() => null;
    }
}
