/*
 * Reads the telemetry configuration from a file beside the executable and builds a telemetry
 * client from it. The presence of the UIPATH_DEBUG_TELEMETRY environment variable selects the dev
 * or prod file. The same check also picks the key in the default configuration. After reading, the
 * enabled flag is taken from the shared app settings and the application name is stamped in.
 */
using System;
using System.IO;
using TelemetryClient.Contracts;
using TelemetryClient.Implementations.Configuration;
using TelemetryClient.Implementations.Configuration.Model;
using UiPath.Shared.Configuration;

namespace UiPath.Studio.Shared.Analytics
{
    public static class TelemetryHelpers
    {
        public static readonly string StudioContainerName = "StudioTelemetryContainer";
        public static readonly string StudioApplicationName = "UiPath.Studio";

        public static ITelemetryClient CreateTelemetryClient(string applicationName)
        {
            return new TelemetryClientBuilder()
                .WithConfig(GetConfiguration(applicationName))
                .Build();
        }

        public static TelemetryConfiguration GetConfiguration(string applicationName)
        {
            var isDebugEnabled = IsDebugTelemetryEnabled();

            // Example: with the variable present the path is the base directory plus
            // telemetry-dev.config, otherwise telemetry-prod.config.
            var configPath = Path.Combine(
                AppDomain.CurrentDomain.BaseDirectory,
                $"telemetry-{(isDebugEnabled ? "dev" : "prod")}.config");

            var configurationReader = new ConfigurationReader();
            var configuration = configurationReader.Read(configPath);

            // The user setting overrides whatever the file says about enabling telemetry.
            configuration.IsEnabled = SharedAppConfiguration.TelemetrySettings.IsEnabled;
            configuration.ApplicationName = applicationName;

            return configuration;
        }

        /// <summary>
        /// Only the variable's presence is tested, and its value is ignored.
        /// </summary>
        public static bool IsDebugTelemetryEnabled() => Environment
            .GetEnvironmentVariable("UIPATH_DEBUG_TELEMETRY") != null;
    }
}
