/*
 * Fetches cloud information asynchronously for the given connection settings.
 */
using UiPath.Studio.OnlineServices.Models;

namespace UiPath.Studio.OnlineServices.Services.Interfaces;

public interface ICloudInfoService
{
    Task<CloudInfo> GetCloudInfoAsync(IOnlineServicesConnectionSettings settings);
}
