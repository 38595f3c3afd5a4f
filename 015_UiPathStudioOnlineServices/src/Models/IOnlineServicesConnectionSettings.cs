/*
 * Describes one online services connection: its status and API version, whether it is cloud or
 * Service Fabric, its organization, tenant and user identity, and its service URLs. It also turns
 * partial paths into full app, service, resource or cloud-service addresses. Only the logged-in
 * flag and Error can be set through it, and instances can be compared for equality.
 */
using UiPath.RestAPI;

namespace UiPath.Studio.OnlineServices.Models;

public interface IOnlineServicesConnectionSettings : IConnectionSettings, IEquatable<IOnlineServicesConnectionSettings>
{
    ConnectionStatus Status { get; }
    Version ApiVersion { get; }

    bool IsCloud { get; }

    bool IsServiceFabric { get; }

    string? Organization { get; }

    string? OrganizationLogicalName { get; }

    string OrganizationId { get; }

    string? Tenant { get; }

    string? TenantId { get; }

    bool HasData { get; }

    string? CloudUserId { get; }

    // indicates if the user is logged in UiPath Cloud
    bool HasLoggedInUser { get; set; }

    string? UserName { get; }

    string? UserFirstName { get; }
    string? UserLastName { get; }
    string? UserEmailAddress { get; }

    IOnlineServicesUrls OnlineServicesUrls { get; }
    string? InstallationId { get; }

    string? TelemetryClusterId { get; }

    Exception? Error { get; set; }

    string? GetAppUrl(string partialAppUrl);

    string GetServiceUrl(string partialServiceUrl);

    string GetResourceUrl(string partialUrl);

    /// <summary>
    /// The result is nullable, so callers must handle getting no builder back.
    /// </summary>
    Task<UriBuilder?> GetCloudServiceUriAsync(string serviceName, string? partialUrl = null);
}
