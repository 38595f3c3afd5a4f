/*
 * Storage with its settings, offering generic get and set for class values.
 */
namespace UiPath.Studio.App.Cache;

public interface ICacheStorage
{
    CacheStorageSettings Settings { get; }
    T Get<T>() where T : class;
    void Set<T>(T value) where T : class;
}
