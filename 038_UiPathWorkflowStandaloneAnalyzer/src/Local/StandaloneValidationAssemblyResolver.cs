using System.Collections.Concurrent;
using System.Reflection;
using UiPath.Shared;
using UiPath.Studio.App.Assemblies;

namespace UiPath.Workflow.StandaloneAnalyzer.Local
{
    public class StandaloneValidationAssemblyResolver
    {
        protected readonly CachedAssemblyLoadContext _assemblyLoadContext;
        protected readonly CachedAssemblyLoadContext _defaultAssemblyLoadContext;
        // *sigh* MetadataLoadContext caches *ALL* assemblies it tries (and fails) to load for the lifetime of the MetadataLoadContext
        // there's no way to disable it and no way to ask if an assembly was attempted to be loaded (and did not exist) in this context
        // fine, we'll... store our own cache
        protected readonly ConcurrentDictionary<string, byte> _missingAssemblies = new ConcurrentDictionary<string, byte>();

        public StandaloneValidationAssemblyResolver(
            CachedAssemblyLoadContext assemblyLoadContext,
            CachedAssemblyLoadContext defaultAssemblyLoadContext)
        {
            _assemblyLoadContext = assemblyLoadContext;
            _defaultAssemblyLoadContext = defaultAssemblyLoadContext;
        }

        public Assembly ResolveAssembly(AssemblyName assemblyName)
        {
            // A null AssemblyName or a null Name resolves to null without being cached as missing.
            if (assemblyName?.Name is not { } name)
                return null;

            // Names found missing once are never retried, even after a later cache refresh could
            // make them resolvable; the check is by simple name only, so any version of that name
            // is skipped.
            if (_missingAssemblies.TryGetValue(name, out _))
                return null;

            Assembly assembly = _assemblyLoadContext.GetAssembly(name);
            if (assembly == null)
            {
                assembly = _defaultAssemblyLoadContext.GetAssembly(name);
                if (assembly == null)
                {
                    //Orchestrator/StudioPro force cache invalidation to ensure updated assemblies are resolved after downloading new packages.
                    //This was deemed to safe to do here, as we should only be using the latest version of packages for our local validation anyway.

                    _assemblyLoadContext.InvalidateCache(invalidateCollectibleAssembLyCache: false);
                    // Retry the project context only after both caches missed, so the refresh cost
                    // is paid only on a miss.
                    assembly = _assemblyLoadContext.GetAssembly(name);
                    if (assembly == null)
                    {
                        // Last resort, and the only step that uses the full AssemblyName rather
                        // than the simple name.
                        assembly = _defaultAssemblyLoadContext.LoadFromAssemblyName(assemblyName);
                    }
                }
            }

            // Recorded only after every source fails; TryAdd keeps concurrent misses for the same
            // name harmless.
            if (assembly == null)
                _missingAssemblies.TryAdd(name, 1);

            return assembly;
        }
    }
}
