using UiPath.Studio.OnlineServices.Models;
using UiPath.Service.Api;

namespace UiPath.Studio.OnlineServices.Services;

public interface IConnectionSettingsService
{
    ConnectionStatus Status { get; }
    event EventHandler<ConnectionStatusEventArgs> ConnectionChanged;

    /// <summary>
    /// Gets the URL, Cloud/Direct, Tenant and Organization values, but not the GUIDs or user name
    /// </summary>
    Task<IOnlineServicesConnectionSettings> GetCurrentSettings(CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets only the TenantId value for the current settings.
    /// </summary>
    Task<string> GetTenantId(CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets the URL, Cloud/Direct, Tenant and Organization values along with the GUIDs but not the user name
    /// </summary>
    Task<IOnlineServicesConnectionSettings> GetFreshSettings(CancellationToken cancellationToken = default);

    /// <summary>
    /// Changes the tenant to the specified tenant in both Orchestrator and in the persisted data 
    /// </summary>
    /// <param name="newTenant">The tenant to change to</param>
    Task<bool> ChangeTenantAsync(Tenant newTenant);
}
