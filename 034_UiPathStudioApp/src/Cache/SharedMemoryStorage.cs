/*
 * Wraps one thread-safe dictionary that memory storages use as their common store, keyed by
 * storage key.
 */
using System.Collections.Concurrent;

namespace UiPath.Studio.App.Cache
{
    public sealed class SharedMemoryStorage
    {
        public ConcurrentDictionary<string, object> MemoryStorage { get; }

        public SharedMemoryStorage()
        {                
            this.MemoryStorage = new ConcurrentDictionary<string, object>();
        }
    }
}
