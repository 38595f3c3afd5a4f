/*
 * Binds the platform package info service to the bundled package implementation.
 */
using UiPath.Studio.Contracts;
using UiPath.Studio.Platform.PackageInfo.Services;

namespace UiPath.Studio.Platform.PackageInfo.Configuration;

public static class ServiceRegistry
{
    public static void Register(IServiceLocator serviceLocator)
    {
        serviceLocator.RegisterType<IPlaformPackageInfoService, BundledPackageService>();
    }
}
