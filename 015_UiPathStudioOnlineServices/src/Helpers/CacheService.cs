/*
 * Keeps a thread-safe store of values of one type, keyed by string. Add overwrites any existing
 * entry for the same key. Only Clear raises CacheInvalidated, and it does so after emptying the
 * store, so subscribers see an empty cache.
 */
using System.Collections.Concurrent;
using UiPath.Studio.OnlineServices.Services;

namespace UiPath.Studio.OnlineServices.Helpers;

internal class CacheService<T> : ICacheService<T>
{
    private readonly ConcurrentDictionary<string, T> _items = new();
    public event EventHandler CacheInvalidated;

    public void Add(string key, T result)
    {
        _items[key] = result;
    }

    public void Clear()
    {
        _items.Clear();
        CacheInvalidated?.Invoke(this, EventArgs.Empty);
    }

    public IReadOnlyCollection<T> GetAllItems()
    {
        // Sorts by key and copies into a list, so callers get a stable snapshot instead of the
        // dictionary's unordered enumeration.
        return _items.OrderBy(s => s.Key).Select(s => s.Value).ToList();
    }

    public IEnumerable<T> FindItems(Func<T, bool> predicate)
    {
        return _items.Values.Where(predicate);
    }

    public bool HasItems()
    {
        return _items.Count > 0;
    }

    public bool TryGetValue(string key, out T cachedItem)
    {
        return _items.TryGetValue(key, out cachedItem);
    }
}
