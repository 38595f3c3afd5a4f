/*
 * Refreshes all cloud data, either for the given connection settings or, through the other
 * overload, without passing any.
 */
using UiPath.Studio.OnlineServices.Models;

namespace UiPath.Studio.OnlineServices.Services;

public interface ICloudRefreshService
{
    Task RefreshAllAsync(IOnlineServicesConnectionSettings connectionSettings, CancellationToken cancellationToken = default);
    Task RefreshAllAsync(CancellationToken cancellationToken = default);
}
