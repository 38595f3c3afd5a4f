/*
 * Resolves assemblies by short name through two dictionary caches filled by supplier delegates.
 * The main cache is rebuilt from getAssemblies, and an optional second cache is built from
 * getCollectibleAssemblies. GetAssembly checks both caches, and on a miss it rebuilds the main
 * cache only when that cache is empty or has been flagged by InvalidateCache. LoadFromAssemblyName
 * adds a fallback through the loadFromName delegate and stores what that delegate loads. A static
 * registry keeps one wrapper per AssemblyLoadContext, so lookups for the same context share their
 * cached results.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using UiPath.Shared;

namespace UiPath.Studio.App.Assemblies
{
    public class CachedAssemblyLoadContext
    {
        protected ConcurrentDictionary<string, Assembly> _assemblyCache = new();
        private ConcurrentDictionary<string, Assembly> _collectibleAssemblyCache = new();
        /// <summary>
        /// Shared by all instances, this maps each wrapped load context to its cache wrapper.
        /// </summary>
        private static readonly ConcurrentDictionary<AssemblyLoadContext, CachedAssemblyLoadContext> _contexts = new();
        private readonly Func<AssemblyName, Assembly> _loadFromName;
        private readonly Func<IEnumerable<Assembly>> _getCollectibleAssemblies;
        private readonly Func<IEnumerable<Assembly>> _getAssemblies;

        public CachedAssemblyLoadContext(Func<IEnumerable<Assembly>> getAssemblies, Func<IEnumerable<Assembly>> getCollectibleAssemblies = null, Func<AssemblyName, Assembly> loadFromName = null)
        {
            _getAssemblies = getAssemblies ?? throw new ArgumentNullException(nameof(getAssemblies));
            _loadFromName = loadFromName;
            _getCollectibleAssemblies = getCollectibleAssemblies;
        }

        /// <summary>
        /// Starts as true so that the first miss in GetAssembly builds the main cache, and
        /// InvalidateCache sets it back to true.
        /// </summary>
        private bool clearedCache = true;

        protected CachedAssemblyLoadContext(AssemblyLoadContext context)
            : this(() => context.Assemblies, loadFromName: context.LoadFromAssemblyName)
        {
            _contexts[context] = this;
        }

        /// <summary>
        /// Only empties the registry; wrappers that were already handed out keep their own caches.
        /// </summary>
        public static void ResetAllCaches()
        {
            _contexts.Clear();
        }

        public static CachedAssemblyLoadContext GetCache(AssemblyLoadContext context) =>
            GetCache<CachedAssemblyLoadContext, AssemblyLoadContext>(context, alc => new CachedAssemblyLoadContext(alc));

        /// <summary>
        /// The stored instance is cast to T, so a context must always be requested with the same
        /// wrapper type. A context registered with the base type fails the cast when it is
        /// requested as a subclass.
        /// </summary>
        protected static T GetCache<T, U>(U context, Func<U, T> factory)
            where T : CachedAssemblyLoadContext
            where U : AssemblyLoadContext =>
            (T)_contexts.GetOrAdd(context, alc => factory((U)alc));

        /// <summary>
        /// The main cache is marked here, not emptied. It is rebuilt on the next lookup that
        /// misses, and until then hits keep returning the old entries.
        /// </summary>
        public void InvalidateCache(bool invalidateCollectibleAssembLyCache)
        {
            if (invalidateCollectibleAssembLyCache)
                _collectibleAssemblyCache.Clear();
            clearedCache = true;
        }
        public Assembly GetAssembly(string assemblyName)
        {
            if (string.IsNullOrWhiteSpace(assemblyName))
                return null;

            if (TryGetCachedAssembly(assemblyName, out Assembly cachedAssembly))
                return cachedAssembly;

            //only update cache if the assembly is not found AND the cache is empty or was cleared
            if (_assemblyCache.IsEmpty || clearedCache)
            {
                clearedCache = false;
                // Assemblies that share a short name are grouped, and the first one returned by
                // the supplier is kept.
                var availableAssemblies = _getAssemblies().Where(a => a != null && a.GetCachedShortName() != null)
                    .GroupBy(a => a.GetCachedShortName())
                    .ToDictionary(g => g.Key, g => g.First());

                // The whole dictionary is replaced, so entries added by the load methods since the
                // last build are lost unless the supplier also returns them.
                _assemblyCache = new ConcurrentDictionary<string, Assembly>(availableAssemblies);
                if (availableAssemblies.TryGetValue(assemblyName, out var assembly))
                    return assembly;
            }

            return null;
        }

        /// <summary>
        /// Loads an assembly from its short name.
        /// </summary>
        /// <param name="assemblyShortName">It is the result of <see cref="System.Reflection.AssemblyName.Name"/></param>
        public Assembly LoadFromAssemblyName(string assemblyShortName)
        {
            return LoadFromAssemblyName(new AssemblyName(assemblyShortName));
        }

        /// <summary>
        /// Loads an assembly from its assembly name.
        /// </summary>
        public Assembly LoadFromAssemblyName(AssemblyName assemblyName)
        {
            Assembly result = null;
            try
            {
                var cachedAssemblyValue = GetAssembly(assemblyName.Name);
                if (cachedAssemblyValue != null)
                    return cachedAssemblyValue;

                if (_loadFromName == null)
                    return null; //There is nothing to try to load.

                // An exception from the cache lookup or from this delegate is logged as
                // information below, and the method then returns null.
                result = _loadFromName(assemblyName);
            }
            catch (Exception ex)
            {
                Trace.TraceInformation($"{nameof(CachedAssemblyLoadContext)}: failed to load assembly by assembly name: {assemblyName.ToString()}, {ex.Message}");
            }
            if (result != null)
                _assemblyCache.TryAdd(assemblyName.Name, result);
            return result;
        }

        private bool TryGetCachedAssembly(string name, out Assembly assembly)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                assembly = null;
                return false;
            }

            if (_assemblyCache.TryGetValue(name, out assembly) || GetCollectibleAssemblyCache().TryGetValue(name, out assembly))
                return true;

            assembly = null;
            return false;
        }

        private ConcurrentDictionary<string, Assembly> GetCollectibleAssemblyCache()
        {
            //only update cache if the assembly is not found AND the cache is empty.
            if (_collectibleAssemblyCache.IsEmpty && _getCollectibleAssemblies != null)
            {
                var collectibleAssemblies = _getCollectibleAssemblies();
                _collectibleAssemblyCache = new ConcurrentDictionary<string, Assembly>(
                    collectibleAssemblies.Where(a => a != null && a.GetCachedShortName() != null)
                        .GroupBy(a => a.GetCachedShortName())
                        .ToDictionary(g => g.Key, g => g.First()));
            }

            return _collectibleAssemblyCache;
        }
    }
}
