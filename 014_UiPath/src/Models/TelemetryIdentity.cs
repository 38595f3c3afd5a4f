/*
 * Collects identity values attached to telemetry: four are read from shared static sources when
 * the record is created and cannot change afterwards, while the rest start null for the caller to
 * assign.
 */
using UiPath.Service.Api;
using UiPath.Shared;

namespace UiPath.Models;

public record TelemetryIdentity
{
    public TelemetryIdentity()
    {
        EnvironmentTag = global::UiPath.Shared.UiPathTelemetry.EnvironmentTag;
        InstallationVersion = AssemblyUtils.InstallationVersion;
        ProductVersion = global::UiPath.Shared.AssemblyUtils.DeploymentVersion;
        // The deployment mode picks the label: service mode reports a system service, otherwise a
        // user-mode service.
        InstallationType = RobotDeployment.IsServiceMode ? "System service" : "User-mode service";
    }

    public string EnvironmentTag { get; }

    public string InstallationVersion { get; }

    public string InstallationId { get; set; }

    public string CloudUserId { get; set; }

    public string AuthenticationType { get; set; }

    public string ProductVersion { get; }

    public string InstallationType { get; }

    public string Orchestrator { get; set; }

    public string SubscriptionType { get; set; }

    public string OrganizationId { get; set; }

    public string TenantId { get; set; }

    public string ClusterId { get; set; }

    public string OrchestratorInstallationId { get; set; }

    public string OrchestrationType { get; set; }

    public string CloudUrl { get; set; }
}
