/*
 * Reports whether telemetry is on by reading the shared configuration's telemetry settings on
 * every access.
 */
using UiPath.Studio.Contracts.Configuration;
using UiPath.Shared.Configuration;

namespace UiPath.Studio.Shared.Configuration
{
    public class AppConfiguration : IAppConfiguration
    {
       
        public bool TelemetryEnabled => SharedAppConfiguration.TelemetrySettings.IsEnabled;
    }
}
