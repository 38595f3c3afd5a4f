/*
 * Marks a cloud service that can be refreshed from connection settings and supports cancellation.
 */
using UiPath.Studio.OnlineServices.Models;

namespace UiPath.Studio.OnlineServices.Services;

public interface ICloudService
{
    Task RefreshAsync(IOnlineServicesConnectionSettings connectionSettings, CancellationToken cancellationToken = default);
}
