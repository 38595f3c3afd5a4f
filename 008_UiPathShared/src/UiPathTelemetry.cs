using System;

namespace UiPath.Shared
{
    /// <summary>The telemetry switches of this machine, read from the environment once.</summary>
    public static class UiPathTelemetry
    {
        /// <summary>Telemetry goes to the development instrumentation key while UIPATH_DEBUG_TELEMETRY is on.</summary>
        public static bool IsDebugTelemetryEnabled { get; } = Deployment.IsEnvVarSet(Environment.GetEnvironmentVariable("UIPATH_DEBUG_TELEMETRY"));

        /// <summary>The environment telemetry events are tagged with (UIPATH_TELEMETRY_ENVIRONMENT); empty when not set.</summary>
        public static string EnvironmentTag { get; } = Environment.GetEnvironmentVariable("UIPATH_TELEMETRY_ENVIRONMENT") ?? string.Empty;
    }
}
