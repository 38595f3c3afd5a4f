/*
 * Keeps one cached value as a JSON file at the configured location, using Newtonsoft.Json over an
 * abstracted file system.
 */
using System.IO.Abstractions;
using Newtonsoft.Json;

namespace UiPath.Studio.App.Cache
{
    public sealed class FileCacheStorage : ICacheStorage
    {
        private readonly IFileSystem _fileSystem;
        private readonly FileStorageSettings _settings;

        public FileCacheStorage(FileStorageSettings settings, IFileSystem fileSystem)
        {
            this._settings = settings;
            this._fileSystem = fileSystem;
        }

        public CacheStorageSettings Settings => this._settings;

        public T Get<T>()
            where T : class
        {
            // A missing file reads as null, the same result as an empty cache.
            if (!this._fileSystem.File.Exists(this._settings.FileLocation))
                return null;

            return JsonConvert.DeserializeObject<T>(this._fileSystem.File.ReadAllText(this._settings.FileLocation));
        }

        public void Set<T>(T value)
            where T : class
        {
            // The parent folder is created if it is missing, and the file is then overwritten with
            // the whole serialized value on every call.
            var directory = this._fileSystem.Path.GetDirectoryName(this._settings.FileLocation);
            if (!this._fileSystem.Directory.Exists(directory))
                this._fileSystem.Directory.CreateDirectory(directory);
            this._fileSystem.File.WriteAllText(this._settings.FileLocation, JsonConvert.SerializeObject(value));
        }
    }
}
