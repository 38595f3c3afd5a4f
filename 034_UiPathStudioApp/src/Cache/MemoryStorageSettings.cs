/*
 * Settings for in-memory storage: the key in the shared dictionary, and whether Get returns copies
 * (IsTransient) instead of the stored reference.
 */
namespace UiPath.Studio.App.Cache
{
    public sealed class MemoryStorageSettings : CacheStorageSettings
    {
        public bool IsTransient { get; }
        public string StorageKey { get; }

        public MemoryStorageSettings(string storageKey, bool isTransient, bool catchAllExceptions = true) : base(catchAllExceptions)
        {
            this.StorageKey = storageKey;
            this.IsTransient = isTransient;
        }
    }
}
