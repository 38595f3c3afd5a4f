/*
 * Telemetry event base that tags every event with the shared container name.
 */
using TelemetryClient.Contracts.Model;

namespace UiPath.ConnectionClient.Telemetry;

public class BaseTelemetryEvent : TelemetryEvent
{
    public BaseTelemetryEvent(string eventName)
        : base(eventName, telemetryContainer: TelemetryConstants.Container)
    {
    }
}
