/*
 * Telemetry event named IsConnectionServiceEnabled that reports the Enabled flag passed to its
 * constructor.
 */
using TelemetryClient.Contracts.Attributes;

namespace UiPath.ConnectionClient.Telemetry;

    public class ConnectionServiceEnabledTelemetryEvent : BaseTelemetryEvent
    {
        [TelemetryProperty]
        public bool Enabled { get; set; } = false;

        public ConnectionServiceEnabledTelemetryEvent(bool isEnabled) : base("IsConnectionServiceEnabled")
        {
            Enabled = isEnabled;
        }
    }
