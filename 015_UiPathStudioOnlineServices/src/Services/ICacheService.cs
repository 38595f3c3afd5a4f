/*
 * Defines a string-keyed cache of T values that can be searched by key or by predicate, and that
 * raises an event when the cache is invalidated.
 */
namespace UiPath.Studio.OnlineServices.Services;

public interface ICacheService<T>
{
    event EventHandler CacheInvalidated;

    void Add(string key, T result);

    void Clear();

    IEnumerable<T> FindItems(Func<T, bool> predicate);

    IReadOnlyCollection<T> GetAllItems();

    bool HasItems();

    bool TryGetValue(string key, out T cachedItem);
}
