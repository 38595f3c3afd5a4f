/*
 * Pairs a LazyAssemblyLoadContext with the short-name cache of the base class. GetLoadedAssembly
 * first asks the cache, which may rebuild itself from the assemblies already loaded in that
 * context. On a miss it loads the assembly from the path registered in AssemblyPaths and caches
 * it. Creating an instance also registers it in the shared registry under its context.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using UiPath.Shared;

namespace UiPath.Studio.App.Assemblies
{
    public class CachedLazyAssemblyLoadContext : CachedAssemblyLoadContext
    {
        public CachedLazyAssemblyLoadContext(string name, bool isCollectible)
            : this(new LazyAssemblyLoadContext(name, isCollectible))
        { }

        private CachedLazyAssemblyLoadContext(LazyAssemblyLoadContext context)
            : base(context)
        {
            this.LazyAssemblyLoadContext = context ?? throw new ArgumentNullException(nameof(context));
        }

        public static CachedLazyAssemblyLoadContext GetCache(LazyAssemblyLoadContext context) =>
            GetCache<CachedLazyAssemblyLoadContext, LazyAssemblyLoadContext>(context, alc => new CachedLazyAssemblyLoadContext(alc));

        public LazyAssemblyLoadContext LazyAssemblyLoadContext { get; }

        public Assembly GetLoadedAssembly(string assemblyName)
        {
            if (string.IsNullOrEmpty(assemblyName))
                return null;

            Assembly assembly = GetAssembly(assemblyName);
            if (assembly != null)
                return assembly;

            // AssemblyPaths is keyed by the file name without extension, and keys are compared
            // case-insensitively.
            if (this.LazyAssemblyLoadContext.AssemblyPaths.TryGetValue(assemblyName, out var assemblyPath))
            {
                Assembly loadedAssembly = null;
                try
                {
                    loadedAssembly = this.LazyAssemblyLoadContext.LoadFromAssemblyPath(assemblyPath);
                }
                catch (Exception ex)
                {
                    // A load failure is logged and null is returned, whereas LoadFromAssemblyPath
                    // below lets the exception propagate.
                    Trace.TraceError($"Failed to load assembly '{assemblyName}' from path '{assemblyPath}': {ex.Message}");
                }
                if (loadedAssembly != null)
                    _assemblyCache.TryAdd(assemblyName, loadedAssembly);
                return loadedAssembly;
            }
            else
            {
                return null;
            }
        }

        public Assembly LoadFromAssemblyPath(string assemblyPath)
        {
            if (string.IsNullOrWhiteSpace(assemblyPath))
                throw new ArgumentException("Assembly path cannot be null or whitespace.", nameof(assemblyPath));

            var assembly = this.LazyAssemblyLoadContext.LoadFromAssemblyPath(assemblyPath);
            if (assembly != null)
                _assemblyCache.TryAdd(assembly.GetCachedShortName(), assembly);
            return assembly;
        }
    }
}
