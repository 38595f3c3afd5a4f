/*
 * Registers the cache types with the service locator. The factory and the shared memory store are
 * registered without the transient option, while both storage kinds and ICacheService<T> for any T
 * are transient.
 */
using UiPath.Studio.Contracts;

namespace UiPath.Studio.App.Cache
{
    public static class CacheServiceRegistry
    {
        public static void Register(IServiceLocator serviceLocator)
        {
            serviceLocator.RegisterType<ICacheStorageFactory, CacheStorageFactory>();
            serviceLocator.RegisterType<SharedMemoryStorage>();
            serviceLocator.RegisterType<MemoryCacheStorage>(RegistrationType.Transient);
            serviceLocator.RegisterType<FileCacheStorage>(RegistrationType.Transient);
            serviceLocator.RegisterGeneric(typeof(ICacheService<>), typeof(CacheService<>), RegistrationType.Transient);
        }
    }
}
