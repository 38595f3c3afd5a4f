#nullable disable
using UiPath.Shared.Configuration;
using UiPath.Studio.Contracts.Configuration;

namespace UiPath.Studio.App.Configuration
{
    /// <inheritdoc/>
    public sealed class AppConfiguration : IAppConfiguration
    {
        /// <inheritdoc/>
        public bool TelemetryEnabled => SharedAppConfiguration.TelemetrySettings.IsEnabled;
    }
}
