/*
 * A typed cache that is initialized with storage settings, then read and written.
 */
namespace UiPath.Studio.App.Cache;

public interface ICacheService<T> where T : class
{
    void Initialize(CacheStorageSettings settings);
    T Get();
    void Set(T value);
}
