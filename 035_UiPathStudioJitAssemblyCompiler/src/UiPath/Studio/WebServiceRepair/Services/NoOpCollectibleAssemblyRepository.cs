using UiPath.Studio.Contracts.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.AssemblyManagement.Interfaces;
using System.Threading.Tasks;
using System.Reflection;

namespace UiPath.Studio.WebServiceRepair.Services
{
    public class NoOpCollectibleAssemblyRepository : ICollectibleAssemblyRepository
    {
        public bool Enabled => false;

        /// <summary>
        /// The callback runs at once and its task is returned unchanged, so an exception it throws
        /// before its first await surfaces from this call.
        /// </summary>
        public Task<T> AssemblyReplacementScope<T>(System.Func<Task<T>> cleanupTask) => cleanupTask();
        public Task AssemblyReplacementScope(System.Func<Task> cleanupTask) => cleanupTask();
        public System.Collections.Generic.IEnumerable<System.WeakReference<Assembly>> GetCollectibleAssemblyReferences() => System.Linq.Enumerable.Empty<System.WeakReference<Assembly>>();
        public System.Collections.Generic.IEnumerable<Assembly> GetReferencedAssemblies() => System.Linq.Enumerable.Empty<Assembly>();
        /// <summary>
        /// No refresh happens; the predicate is never called.
        /// </summary>
        public Task RefreshIntelliSense(System.Func<Assembly, bool> shouldRefresh) => Task.CompletedTask;
        public void RegisterLocalAssembly(Assembly assembly) { }
        public void UnregisterLocalAssembly(Assembly assembly) { }
    }
    public class NoOpCollectibleAssemblyCache : ICollectibleAssemblyCache
    {
        /// <summary>
        /// A new empty list is returned on every call, so a caller that changes it does not affect
        /// later calls.
        /// </summary>
        public System.Collections.Generic.ICollection<Assembly> GetAssemblies() => new System.Collections.Generic.List<Assembly>();
        /// <summary>
        /// Both lookups always report a miss with a null assembly.
        /// </summary>
        public bool TryRemove(string assemblyName, out Assembly assembly)
        {
            assembly = null;
            return false;
        }
        public bool TryGetValue(string assemblyName, out Assembly assembly)
        {
            assembly = null;
            return false;
        }
        /// <summary>
        /// Additions are discarded, so a TryGetValue that follows still misses.
        /// </summary>
        public void AddOrUpdate(string assemblyName, Assembly assembly, System.Func<string, Assembly, Assembly> updateValueFactory) { }
    }
}
