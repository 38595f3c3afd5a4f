/*
 * Builds a ConnectionClient once and then hands back that same instance. The instance sits in a
 * static field, so later Build calls on any builder ignore their access provider and telemetry
 * client.
 */
using UiPath.Activities.Api.Base;

namespace UiPath.ConnectionClient;

public class ConnectionClientBuilder
{
    private static IConnectionClient _connectionClient;
    private TelemetryClient.Contracts.ITelemetryClient _telemetryClient;

    public IConnectionClient Build(IAccessProvider accessProvider)
        => _connectionClient ?? (_connectionClient = new ConnectionClient(accessProvider, _telemetryClient));

    public ConnectionClientBuilder WithTelemetry(TelemetryClient.Contracts.ITelemetryClient telemetryClient)
    {
        _telemetryClient = telemetryClient;
        return this;
    }
}
