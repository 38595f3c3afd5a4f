/*
 * Creates a cache storage instance from the given cache storage settings.
 */
namespace UiPath.Studio.App.Cache;

public interface ICacheStorageFactory
{
    ICacheStorage Create(CacheStorageSettings settings);
}
