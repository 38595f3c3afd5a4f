/*
 * Carries the shared context attached to telemetry events: licence and robot type, Orchestrator
 * connection and location, Studio version, update channel, language, profile, local user and
 * session. UiPathAnalyticsProvider registers an instance as the implicit "Context" property, and
 * each field is marked TelemetryProperty.
 */
using System;
using TelemetryClient.Contracts.Attributes;

namespace UiPath.Studio.Shared.Analytics
{
    [Serializable]
    public class AnalyticsContext
    {
        [TelemetryProperty] public string LicenseType { get; set; }

        [TelemetryProperty] public string RobotType { get; set; }

        [TelemetryProperty] public bool IsOrchestratorConnected { get; set; }

        [TelemetryProperty] public bool IsOrchestratorOnPremise { get; set; }

        [TelemetryProperty] public string StudioVersion { get; set; }

        [TelemetryProperty] public string UpdateChannel { get; set; }

        [TelemetryProperty] public string CurrentLanguage { get; set; }

        [TelemetryProperty] public string CurrentProfile { get; set; }

        [TelemetryProperty] public string LocalUserId { get; set; }

        [TelemetryProperty] public string SessionId { get; set; }
    }
}
