/*
 * Keeps cached values in the dictionary of SharedMemoryStorage under the key from the settings, so
 * storages that use the same store and key share one entry. Set stores the given reference itself.
 * Get returns that reference, or a copy made by a JSON round trip when IsTransient is set, so
 * callers cannot change the stored object.
 */
using System;
using Newtonsoft.Json;

namespace UiPath.Studio.App.Cache
{
    public sealed class MemoryCacheStorage : ICacheStorage
    {
        private readonly MemoryStorageSettings _settings;
        private readonly SharedMemoryStorage _memoryStorage;

        public MemoryCacheStorage(MemoryStorageSettings settings, SharedMemoryStorage memoryStorage)
        {
            this._settings = settings;
            this._memoryStorage = memoryStorage;
        }

        public CacheStorageSettings Settings => this._settings;

        public T Get<T>()
            where T : class
        {
            return this.GetCacheObject<T>(this._settings.IsTransient);
        }

        public void Set<T>(T value)
            where T : class
        {
            this._memoryStorage.MemoryStorage.AddOrUpdate(this._settings.StorageKey, value, (_, __) => value);
        }

        private T GetCacheObject<T>(bool isTransient)
            where T : class
        {
            // Reading a key that is not present inserts a null entry for that key.
            var cache = this._memoryStorage.MemoryStorage.GetOrAdd(this._settings.StorageKey, _ => null);
            // A stored object of another type throws InvalidCastException rather than being
            // returned as null.
            if (cache != null & !(cache is T))
                throw new InvalidCastException($"Cannot cast object of type {cache.GetType().Name} to {typeof(T).Name}");

            if (!isTransient)
                return cache as T;

            //Returns a copy not a reference.
            return this.DeepCopy<T>(cache);
        }

        private T DeepCopy<T>(object cacheObject)
            where T : class
        {
            if (cacheObject == null)
                return null;

            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(cacheObject));
        }
    }
}
