/*
 * Builds a telemetry configuration in code, which UiPathAnalyticsProvider falls back to when
 * reading the config file throws or returns null. It wires one Application Insights outlet into
 * the Studio container as the default outlet for both events and operations. The instrumentation
 * key is chosen by the same debug-telemetry switch that picks the config file.
 */
using System.Collections.Generic;
using TelemetryClient.Exporter.ApplicationInsights;
using TelemetryClient.Implementations.Configuration.Model;

namespace UiPath.Studio.Shared.Analytics
{
    public static class TelemetryConfigurationReader
    {
        private const string DebugInsightsKey = "<debug-instrumentation-key>";

        private const string ProdInsightsKey = "<prod-instrumentation-key>";

        /// <summary>
        /// Telemetry is always enabled here, because the SharedAppConfiguration setting that the
        /// file-based path applies is not read.
        /// </summary>
        public static TelemetryConfiguration GetDefaultConfiguration()
        {
            return new TelemetryConfiguration
            {
                IsEnabled = true,
                Outlets = new List<OutletConfiguration>
                {
                    new AppInsightsOutletConfiguration
                    {
                        // The container below refers to this outlet by the same literal name, so
                        // the three strings must stay in step.
                        Name = "StudioAppInsightsOutlet",
                        InstrumentationKey = TelemetryHelpers.IsDebugTelemetryEnabled()
                            ? DebugInsightsKey
                            : ProdInsightsKey
                    }
                },
                Containers =
                {
                    new TelemetryConfigurationContainer
                    {
                        Name = TelemetryHelpers.StudioContainerName,
                        DefaultEventOutlet = "StudioAppInsightsOutlet",
                        DefaultOperationOutlet = "StudioAppInsightsOutlet"
                    }
                }
            };
        }
    }
}
