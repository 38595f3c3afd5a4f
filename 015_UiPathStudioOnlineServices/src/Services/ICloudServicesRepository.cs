/*
 * Registers ICloudService implementations and retrieves them by generic type parameter.
 */
namespace UiPath.Studio.OnlineServices.Services;

public interface ICloudServicesRepository
{
    void RegisterService<T>(T service) where T : ICloudService;

    T GetService<T>() where T : ICloudService;
}
