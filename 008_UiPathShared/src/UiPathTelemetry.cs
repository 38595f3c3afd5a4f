using System;

namespace UiPath.Shared
{
    public static class UiPathTelemetry
    {
        /// <summary>
        /// Telemetry goes to the development outlets while UIPATH_DEBUG_TELEMETRY is set, whatever its value.
        /// </summary>
        public static bool IsDebugTelemetryEnabled => Environment.GetEnvironmentVariable("UIPATH_DEBUG_TELEMETRY") != null;
    }
}
