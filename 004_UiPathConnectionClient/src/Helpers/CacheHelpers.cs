using System.Runtime.Caching;
using Nito.AsyncEx;
using UiPath.ConnectionClient.Contracts;

namespace UiPath.ConnectionClient.Helpers;

/// <summary>
/// Caches AsyncLazy&lt;T&gt; wrappers so concurrent callers for one key share a single pending
/// refresh.
/// </summary>
public static class CacheHelpers<T>
{
    public static async Task<T> GetValueFromCache(MemoryCache cache, string key, Func<Task<T>> refreshValueFunc, DateTimeOffset expiry, bool forceRefresh = false)
    {
        return await GetValueFromCache(cache, key, refreshValueFunc, expiry, null, forceRefresh);
    }
    public static async Task<T> GetValueFromCache(MemoryCache cache, string key, Func<Task<T>> refreshValueFunc, bool forceRefresh = false)
    {
        return await GetValueFromCache(cache, key, refreshValueFunc, GetExpiryDate(), null, forceRefresh);
    }

    internal static async Task<T> GetValueFromCache(MemoryCache cache, string key, Func<Task<T>> refreshValueFunc, DateTimeOffset expiry, SemaphoreSlim cacheSemaphore = null, bool forceRefresh = false)
    {
        // Removal happens before the semaphore is taken, so a forced refresh never waits behind
        // other callers to evict.
        if (forceRefresh)
        {
            cache.Remove(key);
        }
        if (cacheSemaphore is not null)
            await cacheSemaphore.WaitAsync();
        AsyncLazy<T> value;
        AsyncLazy<T> newValue;
        try
        {
            value = (AsyncLazy<T>)cache.Get(key);
            if (value is not null)
            {
                // A null result is never served: the entry is dropped and fetched again.
                T initialValue = default;
                try
                {
                    initialValue = await value;
                }
                catch
                {
                    // A faulted entry is treated like a null result: dropped and fetched again.
                }
                if (initialValue is not null)
                    return initialValue;
                cache.Remove(key);
            }
            newValue = new AsyncLazy<T>(refreshValueFunc);
            // AddOrGetExisting returns null when our entry was stored, otherwise the entry another
            // caller added first.
            value = (AsyncLazy<T>)cache.AddOrGetExisting(key, newValue, expiry);
            if (typeof(T).IsSubclassOf(typeof(Token)) || typeof(T) == typeof(Token))
            {
                // the expiry calculation in AsyncLazy<Token> refresh func should account for the time it took for the request
                // use the time before the request to compute the expiry new date using "now" as base
                DateTimeOffset requestTime = DateTimeOffset.Now;
                // A token entry first lives until the passed expiry; only the caller who stored it
                // resets the expiry from ExpiresIn. For example, 3600 seconds gives 3300 seconds
                // from the request start.
                var refreshedValue = await (value ?? newValue) as Token;
                if (value is null && refreshedValue is not null)
                {
                    // replace the expiry with the correct one based on the Token's expiry time (ExpiresIn)
                    // an extra 5 mins of cache protection is added as there might be code requiring the token value right at Expiry time
                    cache.Set(key, newValue, requestTime.AddSeconds(refreshedValue.ExpiresIn - 300));
                }
            }
        }
        finally
        {
            cacheSemaphore?.Release();
        }
        return await (value ?? newValue);
    }

    /// <summary>
    /// A missing key is a no-op. Otherwise the cached value is awaited under the semaphore and
    /// removed only when the predicate returns true.
    /// </summary>
    internal static async Task ClearValueFromCache(MemoryCache cache, string key, SemaphoreSlim cacheSemaphore, Func<T, bool> shouldClearCache)
    {
        await cacheSemaphore.WaitAsync();
        try
        {
            var value = (AsyncLazy<T>)cache.Get(key);
            if (value is null)
                return;
            if (shouldClearCache(await value))
                cache.Remove(key);
        }
        finally
        {
            cacheSemaphore.Release();
        }
    }

    /// <summary>
    /// The default lifetime for non-token values is 60 seconds.
    /// </summary>
    internal static DateTimeOffset GetExpiryDate() => DateTimeOffset.Now.AddSeconds(60);
}
