/*
 * Bundles updated telemetry options with internal and client telemetry switches for a
 * reconfiguration.
 */
namespace UiPath.Studio.Analytics;

public sealed class TelemetryReconfigOptions
{
    /// <summary>
    /// Leaves the options null and both switches false until they are set.
    /// </summary>
    public TelemetryReconfigOptions()
    {
    }

    public TelemetryReconfigOptions(TelemetryOptions updatedTelemetryOptions, bool isInternalTelemetryEnabled, bool isClientTelemetryEnabled)
    {
        UpdatedTelemetryOptions = updatedTelemetryOptions;
        IsInternalTelemetryEnabled = isInternalTelemetryEnabled;
        IsClientTelemetryEnabled = isClientTelemetryEnabled;
    }
    public TelemetryOptions UpdatedTelemetryOptions { get; set; }
    public bool IsInternalTelemetryEnabled { get; set; }
    public bool IsClientTelemetryEnabled { get; set; }
}
