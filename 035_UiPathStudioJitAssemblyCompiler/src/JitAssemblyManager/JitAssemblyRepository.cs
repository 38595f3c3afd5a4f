/*
 * Holds the loaded JIT assemblies in memory, keyed first by the cache key from
 * JitAssemblyUtils.GetAssemblyCacheKey and then by assembly name, and coordinates storing them on
 * disk and loading them into Studio. Each load path takes the async registry lock and merges the
 * stored non-discarded assemblies with the incoming ones. It then computes a workflow state from
 * that set, has the store service write the set to disk, and loads the entries the service returns
 * through InternalLoadGeneratedAssemblyNoLock. The overload that takes a compiler command also
 * appends it to the schema and can rewrite XAML references before storing. TryGetAssembly and
 * GetJitAssemblies read the dictionary without taking the lock.
 */
using System.Collections.Concurrent;
using System.Reflection;
using UiPath.StudioCommon.CustomEntities;
using UiPath.Studio.JitAssemblyCompiler.JitAssemblyStoreServices.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.JitAssemblyManager.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.Helpers;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using System.Collections.Generic;
using UiPath.Packaging.E2ETracing;
using UiPath.Shared.EnumerableExtensions;
using IServiceProvider = System.IServiceProvider;

namespace UiPath.Studio.JitAssemblyCompiler.JitAssemblyManager;

public sealed class JitAssemblyRepository : IJitAssemblyRepository
{
    private readonly IJitAssemblyStoreService _jitAssemblyStoreHandler;
    private readonly IJitAssemblySchemaWriter _jitAssemblySchemaWriter;
    private readonly IJitXamlRefactorService _jitXamlRefactorService;
    /// <summary>
    /// The outer key is the cache key and the inner key the assembly name, so several names can
    /// share one cache key.
    /// </summary>
    private readonly ConcurrentDictionary<string, ConcurrentDictionary<string, CustomTypesAssembly>> _store;
    /// <summary>
    /// Serialises every load path; InternalLoadGeneratedAssemblyNoLock relies on its callers
    /// holding it.
    /// </summary>
    private readonly AsyncLock _registryLock = new();

    public JitAssemblyRepository(IJitAssemblyStoreService jitAssemblyStoreHandler, IJitAssemblySchemaWriter jitAssemblySchemaWriter, IJitXamlRefactorService jitXamlRefactorService)
    {
        _store = new ConcurrentDictionary<string, ConcurrentDictionary<string, CustomTypesAssembly>>();
        _jitAssemblyStoreHandler = jitAssemblyStoreHandler;
        _jitAssemblySchemaWriter = jitAssemblySchemaWriter;
        _jitXamlRefactorService = jitXamlRefactorService;
    }

    /// <summary>
    /// Scans every cache-key bucket for the name and uses the first bucket that has it. On a miss
    /// it returns false with a new empty CustomTypesAssembly rather than null.
    /// </summary>
    public bool TryGetAssembly(string name, out CustomTypesAssembly customTypesAssembly)
    {
        var versions = _store.Values.FirstOrDefault(x => x.ContainsKey(name));
        if (versions != null && versions.TryGetValue(name, out customTypesAssembly))
        {
            // A stored null entry counts as not found.
            return customTypesAssembly != null;
        }
        customTypesAssembly = new CustomTypesAssembly();
        return false;
    }

    public List<CustomTypesAssembly> GetJitAssemblies()
    {
        // Flattens all buckets and drops entries marked IsDiscarded.
        return _store.Values.SelectMany(x => x.Values).Where(x => !x.IsDiscarded).ToList();
    }

    public JitAssemblySchema GetJitAssemblySchema(string projectDirectory)
    {
        return _jitAssemblySchemaWriter.GetJitAssemblySchema(projectDirectory);
    }

    public async ValueTask ClearPreviousWorkflowStates(string projectDirectory)
    {
        await _jitAssemblyStoreHandler.ClearPreviousWorkflowStates(projectDirectory);
    }

    public async ValueTask<IEnumerable<CustomTypesAssembly>> LoadAssembliesAsync(string projectDirectory, IEnumerable<CustomTypesAssembly> customAssemblyWrappers)
    {
        ArgumentNullException.ThrowIfNull(projectDirectory);
        return await StoreAssembliesInternal(projectDirectory, customAssemblyWrappers);
    }

    /// <summary>
    /// Returns the stored entry without touching disk or schema when the cache key and name are
    /// already present and replaceAssembly is false.
    /// </summary>
    public async ValueTask<CustomTypesAssembly> LoadAssemblyAsync(
        string projectDirectory,
        CustomTypesAssembly customAssemblyWrapper,
        JitAssemblyCompilerCommand compilerCommand,
        bool replaceAssembly = false,
        bool refactorXaml = true)
    {
        using (await _registryLock.Acquire())
        {
            var assemblyChecksum = JitAssemblyUtils.GetAssemblyCacheKey(customAssemblyWrapper);
            if (!replaceAssembly
                && _store.TryGetValue(assemblyChecksum, out var versions)
                && versions != null
                && versions.TryGetValue(customAssemblyWrapper.AssemblyName, out var result))
            {
                return result;
            }

            // With replaceAssembly, every entry with the same assembly name is first removed from
            // every bucket. This keeps the old version out of the set written below and out of
            // later lookups.
            if (replaceAssembly)
            {
                foreach (var storeEntry in _store)
                {
                    storeEntry.Value.RemoveAll(kv => kv.Value.AssemblyName == customAssemblyWrapper.AssemblyName);
                }
            }
            // Entries that share the new wrapper's cache key are excluded and the new wrapper is
            // appended, so it takes the place of any same-key entries in the written set.
            var assemblies = _store.Values
                .SelectMany(x => x.Values)
                .Where(x => !x.IsDiscarded && JitAssemblyUtils.GetAssemblyCacheKey(x) != JitAssemblyUtils.GetAssemblyCacheKey(customAssemblyWrapper))
                .Concat(new[] { customAssemblyWrapper })
                .Distinct();

            var newWorkflowState = JitAssemblyUtils.GetWorkflowState(assemblies);

            // The schema is updated before anything is stored on disk. The names the writer
            // reports as already present are handed, together with the new name, to the XAML
            // reference replacement.
            var alreadyPresentAssemblyNames = _jitAssemblySchemaWriter.AppendCommandToSchema(projectDirectory, compilerCommand, replaceAssembly);
            if (refactorXaml)
            {
                await _jitXamlRefactorService.ReplaceAssemblyReferencesAsync(projectDirectory, alreadyPresentAssemblyNames, customAssemblyWrapper.AssemblyName).ConfigureAwait(false);
            }

            // The store service returns the entries it wrote. Only the one whose name matches the
            // new assembly is loaded, and its absence raises an InvalidOperationException while
            // the lock is still held.
            var updatedCommand = (await _jitAssemblyStoreHandler.TryStoreAssembliesOnDisk(projectDirectory, newWorkflowState, assemblies, replaceAssembly))
                .FirstOrDefault(updatedCommand => updatedCommand.AssemblyName.Equals(customAssemblyWrapper.AssemblyName));
            if (updatedCommand == null)
            {
                throw new InvalidOperationException("Could not store the new generated type");
            }

            return await InternalLoadGeneratedAssemblyNoLock(updatedCommand);
        }
    }

    /// <summary>
    /// Works like the other overload but never replaces existing entries. It also leaves the schema
    /// and XAML alone and keeps same-key entries in the written set.
    /// </summary>
    public async ValueTask<CustomTypesAssembly> LoadAssemblyAsync(string projectDirectory, CustomTypesAssembly customAssemblyWrapper)
    {
        using (await _registryLock.Acquire())
        {
            var assemblyChecksum = JitAssemblyUtils.GetAssemblyCacheKey(customAssemblyWrapper);
            if (_store.TryGetValue(assemblyChecksum, out var versions)
                && versions != null
                && versions.TryGetValue(customAssemblyWrapper.AssemblyName, out var result))
            {
                return result;
            }

            var allAssemblies = _store.Values
                .SelectMany(x => x.Values)
                .Where(x => !x.IsDiscarded)
                .Concat(new[] { customAssemblyWrapper })
                .Distinct();

            var newWorkflowState = JitAssemblyUtils.GetWorkflowState(allAssemblies);

            var updatedCommand = (await _jitAssemblyStoreHandler.TryStoreAssembliesOnDisk(projectDirectory, newWorkflowState, allAssemblies, false))
                .FirstOrDefault(updatedCommand => updatedCommand.AssemblyName.Equals(customAssemblyWrapper.AssemblyName));
            if (updatedCommand == null)
            {
                throw new InvalidOperationException("Could not store the new generated type");
            }

            return await InternalLoadGeneratedAssemblyNoLock(updatedCommand);
        }
    }

    /// <summary>
    /// An empty input returns an empty list before the lock is taken. Returned entries already
    /// stored under their cache key and name are skipped, so the result holds only newly loaded
    /// assemblies.
    /// </summary>
    private async ValueTask<IEnumerable<CustomTypesAssembly>> StoreAssembliesInternal(string projectDirectory, IEnumerable<CustomTypesAssembly> customAssemblyWrappers)
    {
        // The tracing scope covers the whole method, including the time spent waiting for the
        // lock.
        using var scope = E2ETracing.Tracer.TraceActivity();

        var result = new List<CustomTypesAssembly>();
        if (!customAssemblyWrappers.Any())
        {
            return result;
        }

        using (await _registryLock.Acquire())
        {
            var allAssemblies = _store.Values
                .SelectMany(x => x.Values)
                .Where(x => !x.IsDiscarded)
                .Concat(customAssemblyWrappers)
                .Distinct();
            var newWorkflowState = JitAssemblyUtils.GetWorkflowState(allAssemblies);
            // The full merged set is written on each call, not only the new wrappers, and replace
            // is always false here.
            var updatedCommands = await _jitAssemblyStoreHandler.TryStoreAssembliesOnDisk(projectDirectory, newWorkflowState, allAssemblies, false);

            foreach (var updatedCommand in updatedCommands)
            {
                var assemblyChecksum = JitAssemblyUtils.GetAssemblyCacheKey(updatedCommand);
                if (_store.ContainsKey(assemblyChecksum) && _store[assemblyChecksum]?.ContainsKey(updatedCommand.AssemblyName) == true)
                {
                    continue;
                }
                result.Add(await InternalLoadGeneratedAssemblyNoLock(updatedCommand));
            }
        }

        return result;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private async ValueTask<CustomTypesAssembly> InternalLoadGeneratedAssemblyNoLock(CustomTypesAssembly customAssemblyWrapper)
    {
        // In this implementation, the context is part of the Studio process and hence can not be unloaded.
        // Creating a unique context for each loaded assembly is to make hot reload easier, since unloads are not supported.
        var alc = new AssemblyLoadContext("JitAssemblyLoadContext" + Guid.NewGuid(), false);

        // Load the compiled Assembly in Studio
        customAssemblyWrapper.Assembly = alc.LoadFromAssemblyPath(customAssemblyWrapper.AssemblyPath);

        var assemblyChecksum = JitAssemblyUtils.GetAssemblyCacheKey(customAssemblyWrapper);

        // The check and the insert are two separate steps; the callers hold the registry lock,
        // which keeps them from racing with other loads.
        if (!_store.ContainsKey(assemblyChecksum))
        {
            _store[assemblyChecksum] = new ConcurrentDictionary<string, CustomTypesAssembly>();
        }

        // Both the add and the update store the same wrapper, so reloading the same cache key and
        // name overwrites the earlier entry; the wrapper returned is the one now stored.
        customAssemblyWrapper = _store[assemblyChecksum].AddOrUpdate(customAssemblyWrapper.AssemblyName, customAssemblyWrapper, (_, _) => customAssemblyWrapper);

        return customAssemblyWrapper;
    }
}
