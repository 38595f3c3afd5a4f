/*
 * Tracks assemblies with an Enabled switch, register and unregister calls, and async scopes for
 * assembly replacement and IntelliSense refresh.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;

namespace UiPath.Studio.JitAssemblyCompiler.AssemblyManagement.Interfaces
{
    public interface ICollectibleAssemblyRepository
    {
        bool Enabled { get; }
        void RegisterLocalAssembly(Assembly assembly);
        void UnregisterLocalAssembly(Assembly assembly);
        /// <summary>
        /// WeakReference entries do not keep their assemblies alive, so each must be checked with
        /// TryGetTarget before use.
        /// </summary>
        IEnumerable<WeakReference<Assembly>> GetCollectibleAssemblyReferences();
        IEnumerable<Assembly> GetReferencedAssemblies();
        Task<T> AssemblyReplacementScope<T>(System.Func<Task<T>> cleanupTask);
        Task AssemblyReplacementScope(System.Func<Task> cleanupTask);
        Task RefreshIntelliSense(System.Func<Assembly, bool> shouldRefresh);
    }
}
