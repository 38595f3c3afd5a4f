/*
 * Extends the telemetry provider with operation tracking, typed event tracking, access to the
 * underlying client, and reading the current config, plus an async event raised when the config
 * changes.
 */
using TelemetryClient.Contracts;
using TelemetryClient.Contracts.Model;
using UiPath.Shared;

namespace UiPath.Studio.Analytics.Contracts
{
    public interface ITelemetryProviderExtended : ITelemetryProvider
    {
        IOperation StartOperation(TelemetryOperation telemetryOperation);

        void TrackEvent(TelemetryEvent telemetryEvent);

        event AsyncEventHandler<TelemetryReconfigOptions> ProviderConfigChanged;

        TelemetryReconfigOptions GetProviderConfig();

        ITelemetryClient TelemetryClient { get; }
    }
}
