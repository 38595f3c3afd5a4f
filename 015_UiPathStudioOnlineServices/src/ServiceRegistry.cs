/*
 * Registers the online-services implementations with a service locator, pairing each interface
 * with an implementation and a lifetime. Register adds the sign-in, connection-settings and
 * cloud-status singletons, then calls RegisterCommon, which adds the API client, the generic cache
 * and license info, and through two helpers the entitlement and Proteus flag services.
 */
using UiPath.RestAPI;
using UiPath.Service.Api;
using UiPath.Studio.App.ServiceLocator;
using UiPath.Studio.Contracts;
using UiPath.Studio.OnlineServices.Helpers;
using UiPath.Studio.OnlineServices.Services;
using UiPath.Studio.OnlineServices.Services.Proteus;
using UiPath.Studio.OnlineServices.Services.Interfaces;

namespace UiPath.Studio.OnlineServices;

public static class ServiceRegistry
{
    public static void Register(IServiceLocator serviceLocator)
    {
        serviceLocator.RegisterType<IConnectionSettingsService, ConnectionSettingsService>(RegistrationType.Singleton);
        serviceLocator.RegisterType<IUserInfoJWTHandler, UserInfoJWTHandler>(RegistrationType.Singleton);
        // Binds two interfaces to one implementation type in a single call; the next two lines
        // follow the same pattern.
        serviceLocator.RegisterType<IUserOperationsService, IAccessTokenProvider, UserOperationsService>(RegistrationType.Singleton);
        serviceLocator.RegisterType<ICloudServicesRepository, ICloudRefreshService, CloudServicesRepository>(RegistrationType.Singleton);
        serviceLocator.RegisterType<ICloudStatusCallback, IStudioEvents, CloudStatusCallback>(RegistrationType.Singleton);
        serviceLocator.RegisterType<ICloudOperationsService, CloudOperationsService>(RegistrationType.Singleton);
        serviceLocator.RegisterType<ICloudInfoService, CloudInfoService>(RegistrationType.Singleton);

        RegisterCommon(serviceLocator);
    }

    public static void RegisterCommon(IServiceLocator serviceLocator)
    {
        // Transient, so each resolution gets its own client; the status-code handler and default
        // header that CloudClientService sets on the client it receives stay with that instance.
        serviceLocator.RegisterType<ICloudApiClient, CloudApiClient>(RegistrationType.Transient);
        // Open generic registration: any closed ICacheService<T> is served by CacheService<T> of
        // the same T.
        serviceLocator.RegisterGeneric(typeof(ICacheService<>), typeof(CacheService<>), RegistrationType.Singleton);
        // No lifetime is passed here, so the locator's default applies.
        serviceLocator.RegisterType<ICloudLicenseInfoService, CloudLicenseInfoService>();

        RegisterEntitlementsServices(serviceLocator);
        RegisterProteusFlagsService(serviceLocator);
    }
    
    internal static void RegisterEntitlementsServices(IServiceLocator serviceLocator)
    {
        serviceLocator.RegisterType<ICloudEntitlementsService, CloudEntitlementsService>(RegistrationType.Singleton);
        serviceLocator.RegisterType<ICloudEntitlementsQuerySession, CloudEntitlementsQuerySession>(RegistrationType.Transient);
        serviceLocator.RegisterType<ICloudEntitlementsCache, CloudEntitlementsCache>(RegistrationType.Singleton);
    }

    internal static void RegisterProteusFlagsService(IServiceLocator serviceLocator)
    {
        serviceLocator.RegisterType<ICloudProteusFlagsService, CloudProteusFlagsService>();
    }
}
