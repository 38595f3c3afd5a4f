/*
 * Helps unload collectible assemblies by removing entries that framework SafeSecurityHelper types
 * keep in a private static dictionary, then forcing garbage collections until the assembly's load
 * context is gone. CollectAssembly holds a shared one-slot semaphore and repeatedly calls
 * EnableLoadContextCollection, which clears those caches and returns only a weak reference to the
 * load context, between limited GC rounds. The helper types are found once through a lazy field
 * and reached by reflection; assemblies in the caller's used set stay cached while other cached
 * collectible ones are removed.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Shared.Extensions;

namespace UiPath.Studio.JitAssemblyCompiler.AssemblyManagement.Services;

public static class CollectibleAssemblyUtils
{
    private static readonly Lazy<IEnumerable<Type>> SafeSecurityHelpers = new(GetSafeSecurityHelpers);
    /// <summary>
    /// Shared by all callers, so only one collection attempt runs at a time; it is public, so code
    /// outside this class can also wait on it.
    /// </summary>
    public static SemaphoreSlim CollectibleAssemblyOperationSemaphore = new(1, 1);

    /// <summary>
    /// Enables collection for the <see cref="AssemblyLoadContext"/> containing <paramref name="collectibleAssemblyReference"/> if still alive and waits to be collected
    /// </summary>
    /// <remarks>Waiting to be collected can take a while</remarks>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static async Task<bool> CollectAssembly(
        WeakReference<Assembly> collectibleAssemblyReference,
        HashSet<Assembly> usedCollectibleAssemblies,
        int maxDurationMs = 500)
    {
        try
        {
                await CollectibleAssemblyOperationSemaphore.WaitAsync();
        WeakReference assemblyLoadContextWeakRef = EnableLoadContextCollection(collectibleAssemblyReference, usedCollectibleAssemblies);

        if (assemblyLoadContextWeakRef == null)
        {
            return true;
        }

        Stopwatch sw = new Stopwatch();
        sw.Start();
        // Returns true once the assembly or its context is unreachable, and false when
        // maxDurationMs has passed before a round starts or ten rounds end with the context alive.
        // The time check comes before a round, so with 200 ms rounds and the default 500 ms,
        // rounds start near 0, 200 and 400 ms and false returns near 600 ms.
        for (int i = 0; assemblyLoadContextWeakRef.IsAlive && i < 10; i++)
        {
            if (sw.ElapsedMilliseconds >= maxDurationMs) {
                return false;
            }

            GC.Collect();
            GC.WaitForPendingFinalizers();

            // Fetched again after each collection because the assembly itself may now be
            // collected, which yields null, and the caches are cleared once more.
            assemblyLoadContextWeakRef = EnableLoadContextCollection(collectibleAssemblyReference, usedCollectibleAssemblies);

            if (assemblyLoadContextWeakRef == null || !assemblyLoadContextWeakRef.IsAlive)
            {
                return true;
            }
        }

            return false;
        }
        finally
            {
                CollectibleAssemblyOperationSemaphore.Release();
            }
    }

    private static WeakReference EnableLoadContextCollection(
        WeakReference<Assembly> collectibleAssemblyReference,
        HashSet<Assembly> usedCollectibleAssemblies)
    {
        if (collectibleAssemblyReference.TryGetTarget(out Assembly collectibleAssembly) && collectibleAssembly != null)
        {
            // Only a weak reference to the context leaves this method, so it does not itself keep
            // the context reachable.
            WeakReference assemblyLoadContextWeakRef = new WeakReference(AssemblyLoadContext.GetLoadContext(collectibleAssembly));
            ClearCachedCollectibleAssemblies(usedCollectibleAssemblies);
            return assemblyLoadContextWeakRef;
        }

        return null;
    }

    public static void ClearCachedCollectibleAssemblies(HashSet<Assembly> usedCollectibleAssemblies)
    {
        foreach(var safeSecurityHelper in SafeSecurityHelpers.Value)
        {
            ClearCachedCollectibleAssemblies(safeSecurityHelper, usedCollectibleAssemblies);
        }
    }

    private static void ClearCachedCollectibleAssemblies(Type safeSecurityHelper, HashSet<Assembly> usedCollectibleAssemblies)
    {
        // The helper lookup yields null when a framework assembly has no such type.
        if (safeSecurityHelper is null)
        {
            return;
        }

        var syncObj = safeSecurityHelper.GetField("syncObject", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        var fi = safeSecurityHelper.GetField("_assemblies", BindingFlags.Static | BindingFlags.NonPublic);

        var staleAssemblies = new List<object>();
        lock (syncObj)
        {
            var cachedAssemblies = (Dictionary<object, AssemblyName>)fi.GetValue(null);
            if (cachedAssemblies == null)
            {
                return;
            }

            var currentCachedAssemblies = cachedAssemblies
                .Where(a => a.Key is Assembly raa && raa.IsCollectible)
                .Select(a => (Assembly)a.Key)
                .ToImmutableHashSet();

            // Worked case: cache holds collectible A and B, used set is B and C; C is looked up
            // through GetLoadedAssembly, A is removed, B stays. Non-collectible keys are never
            // touched.
            var untrackedCollectibleAssemblies = usedCollectibleAssemblies.Except(currentCachedAssemblies);
            if (untrackedCollectibleAssemblies.Any())
            {
                var getLoadedAssemblyMethod = safeSecurityHelper.GetMethod("GetLoadedAssembly", BindingFlags.Static | BindingFlags.NonPublic);

                // Make sure untracked collectible assemblies are saved to be removed as well
                untrackedCollectibleAssemblies.ForEach(a => getLoadedAssemblyMethod.Invoke(null, new[] { a.GetName() }));
            }

            currentCachedAssemblies.Except(usedCollectibleAssemblies).ForEach(a => staleAssemblies.Add(a));
            foreach (var staleAssembly in staleAssemblies)
            {
                cachedAssemblies.Remove(staleAssembly);
            }
        }
    }

    private static IEnumerable<Type> GetSafeSecurityHelpers()
    {
        yield return typeof(System.Windows.Clipboard).Assembly
            .GetTypes()
            .FirstOrDefault(t => t.Name == "SafeSecurityHelper");

        yield return typeof(System.Xaml.XamlSchemaContext).Assembly
            .GetTypes()
            .FirstOrDefault(t => t.Name == "SafeSecurityHelper");

        yield return typeof(System.Windows.DependencyObject).Assembly
            .GetTypes()
            .FirstOrDefault(t => t.Name == "SafeSecurityHelper");

        var windowsBaseAssembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.FullName?.StartsWith("WindowsBase") ?? false);
        var safeSecurityHelper = windowsBaseAssembly?.GetTypes().FirstOrDefault(t => t.Name == "SafeSecurityHelper");
        if (safeSecurityHelper != null)
        {
            yield return safeSecurityHelper;
        }
    }
}
