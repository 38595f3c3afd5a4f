/*
 * Gives typed access to one cache entry whose storage Initialize creates through the injected
 * factory. Get and Set both throw InvalidOperationException until Initialize has run. When the
 * storage settings enable CatchAllExceptions, storage errors are traced and swallowed, so Get
 * returns null and Set does nothing. Otherwise these errors propagate to the caller.
 */
using System;
using UiPath.Shared;

namespace UiPath.Studio.App.Cache
{

    public sealed class CacheService<T> : ICacheService<T>
        where T : class
    {
        private const string NotInitializedMessage = "You must call initialize before you can use the cache.";

        private readonly ICacheStorageFactory _cacheStorageFactory;

        private ICacheStorage _cacheStorage;
        private bool _initialized;

        public CacheService(ICacheStorageFactory cacheStorageFactory)
        {
            this._cacheStorageFactory = cacheStorageFactory;
        }

        /// <summary>
        /// This is null before Initialize has been called.
        /// </summary>
        public CacheStorageSettings StorageSettings => this._cacheStorage?.Settings;

        public void Initialize(CacheStorageSettings settings)
        {
            // Calling Initialize again replaces the storage with one built from the new settings.
            this._cacheStorage = this._cacheStorageFactory.Create(settings);
            this._initialized = true;
        }

        public T Get()
        {
            if (!this._initialized)
                throw new InvalidOperationException(NotInitializedMessage);

            try
            {
                return this._cacheStorage.Get<T>();
            }
            catch (Exception exception) when (this._cacheStorage.Settings.CatchAllExceptions)
            {
                exception.Trace();
                return null;
            }
        }

        public void Set(T value)
        {
            if (!this._initialized)
                throw new InvalidOperationException(NotInitializedMessage);

            try
            {
                this._cacheStorage.Set(value);
            }
            catch (Exception exception) when (this._cacheStorage.Settings.CatchAllExceptions)
            {
                exception.Trace();
            }
        }
    }
}
