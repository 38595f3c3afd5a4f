/*
 * Keeps dependency assemblies in a concurrent dictionary keyed by short name, seeded from the
 * fixed assemblies. TryAdd keeps only the highest version for each name. Concat returns a merged
 * set without changing the stored one.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UiPath.ActivityCompiler.Interfaces;
using UiPath.Shared;

namespace UiPath.ActivityCompiler;

/// <summary>
/// Dependency assembly repository used during the compilation.
/// </summary>
internal sealed class LibraryFactoryAssemblyRepository : ILibraryFactoryAssemblyRepository
{
    private readonly ConcurrentDictionary<string, Assembly> _assemblies;

    public LibraryFactoryAssemblyRepository(IEnumerable<KeyValuePair<string, Assembly>> fixedAssemblies = null)
    {
        // A null seed gives an empty repository; duplicate keys in the seed make the
        // ConcurrentDictionary constructor throw.
        _assemblies = fixedAssemblies != null
            ? new ConcurrentDictionary<string, Assembly>(fixedAssemblies)
            : new ConcurrentDictionary<string, Assembly>();
    }

    public IEnumerable<Assembly> GetAssemblies()
    {
        // Returns a list snapshot, so later additions do not show up in it.
        return _assemblies.Values.ToList();
    }

    public void AddRange(IEnumerable<Assembly> assemblies)
    {
        foreach (var assembly in assemblies)
        {
            TryAdd(assembly);
        }
    }

    public IEnumerable<Assembly> Concat(IEnumerable<Assembly> assemblies)
    {
        if (assemblies == null)
        {
            // With null input, the live Values collection is returned instead of a copy.
            return _assemblies.Values;
        }

        // The merge works on a copy. TryAdd keeps an existing key, so stored assemblies win over
        // passed ones whatever their version.
        var outputAssemblies = new ConcurrentDictionary<string, Assembly>(_assemblies);
        foreach (var assembly in assemblies)
        {
            if (assembly != null)
            {
                var outputNameKey = assembly.GetCachedShortName();
                outputAssemblies.TryAdd(outputNameKey, assembly);
            }
        }

        return outputAssemblies.Values;
    }

    public bool TryAdd(Assembly assembly)
    {
        if (assembly == default)
        {
            return false;
        }

        // If 1.0 is stored and 2.0 arrives, 2.0 replaces it. Equal versions, or an older incoming
        // one, keep the stored assembly. A null version compares false, so the stored assembly is
        // kept.
        _assemblies.AddOrUpdate(assembly.GetName().Name, assembly, 
            (key, oldvalue) => oldvalue == assembly ? oldvalue : ((oldvalue?.GetName().Version < assembly.GetName().Version) ? assembly : oldvalue));

        return true;
    }
}
