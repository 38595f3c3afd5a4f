/*
 * Holds the container name shared by the telemetry base classes.
 */
namespace UiPath.ConnectionClient.Telemetry;

    public class TelemetryConstants
    {
        public TelemetryConstants()
        {
        }

        public static readonly string Container = "ConnectionClient";
    }
