/*
 * Path-keyed cache of Roslyn metadata references backed by a concurrent dictionary, with a lazily
 * created shared default instance. GetMetadata reuses a stored reference on later calls. Remove
 * and Clear drop entries, so the next request reloads from disk.
 */
using Microsoft.CodeAnalysis;
using System;
using System.Collections.Concurrent;
using UiPath.Shared;

namespace UiPath.Studio.CodedWorkflow.Shared.Services.LoadContext
{
    public class MetadataReferenceCache : IMetadataReferenceCache
    {
        private readonly ConcurrentDictionary<string, PortableExecutableReference> _cache = new ConcurrentDictionary<string, PortableExecutableReference>();
        private static Lazy<MetadataReferenceCache> _lazyDefaultMetadataReferenceCache = new Lazy<MetadataReferenceCache>(() => new MetadataReferenceCache());

        public static IMetadataReferenceCache Default => _lazyDefaultMetadataReferenceCache.Value;

        public void Remove(string assemblyPath)
        {
            _cache.TryRemove(assemblyPath, out _);
        }

        public void Clear()
        {
            _cache.Clear();
        }

        public PortableExecutableReference GetMetadata(string assemblyPath)
        {
            // Null or empty paths return null without touching the cache.
            if (string.IsNullOrEmpty(assemblyPath))
            {
                return null;
            }

            try
            {
                return _cache
                    .GetOrAdd(assemblyPath, CreateFromFile);
            }
            catch(Exception e)
            {
                // Load failures, such as a missing file, are traced and turned into null; nothing
                // is stored, so a later call retries.
                e.Trace();
                return null;
            }

            PortableExecutableReference CreateFromFile(string path)
            {
                return MetadataReference.CreateFromFile(path);
            }
        }
    }
}
