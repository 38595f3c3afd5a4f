/*
 * Maps a settings object to its storage by the object's runtime type, using constructor delegates
 * that take the settings as their argument. FileStorageSettings produces a FileCacheStorage and
 * MemoryStorageSettings produces a MemoryCacheStorage.
 */
using System;

namespace UiPath.Studio.App.Cache
{
    public sealed class CacheStorageFactory : ICacheStorageFactory
    {
        private readonly Func<FileStorageSettings, FileCacheStorage> _fileCacheStorageFunc;
        private readonly Func<MemoryStorageSettings, MemoryCacheStorage> _memoryCacheStorageFunc;

        public CacheStorageFactory(Func<FileStorageSettings, FileCacheStorage> fileCacheStorageFunc, Func<MemoryStorageSettings, MemoryCacheStorage> memoryCacheStorageFunc)
        {
            this._fileCacheStorageFunc = fileCacheStorageFunc;
            this._memoryCacheStorageFunc = memoryCacheStorageFunc;
        }

        public ICacheStorage Create(CacheStorageSettings settings)
        {
            if (settings is FileStorageSettings fileStorageSettings)
                return this._fileCacheStorageFunc(fileStorageSettings);

            if (settings is MemoryStorageSettings memoryStorageSettings)
                return this._memoryCacheStorageFunc(memoryStorageSettings);

            // Any other settings subclass throws NotImplementedException, with the subclass name
            // as the message.
            throw new NotImplementedException(settings.GetType().Name);
        }
    }
}
