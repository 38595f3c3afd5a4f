namespace UiPath.Studio.Contracts.Configuration
{
    public interface IAppConfiguration
    {
        /// <summary>
        /// True if telemetry is enabled by configuration.
        /// </summary>
        bool TelemetryEnabled { get; }
    }
}
