using System;
using System.Collections.Generic;
using System.Reflection;

namespace UiPath.Studio.Contracts.Interfaces
{
  /// <summary>
  /// Provides a persistence capability for collectible in-memory assemblies.
  /// </summary>
  public interface ICollectibleAssemblyCache
  {
    /// <summary>
    /// Retrieves all the assemblies present in the cache.
    /// </summary>
    /// <returns>A collection of all assemblies present in the cache.</returns>
    ICollection<Assembly> GetAssemblies();

    /// <summary>
    /// Tries to remove an assembly from the cache.
    /// </summary>
    /// <param name="assemblyName">The full name of the assembly to be removed.</param>
    /// <param name="assembly">The assembly that was removed from the cache.</param>
    /// <returns><c>true</c> if the assembly was removed from the cache, otherwise <c>false</c>.</returns>
    bool TryRemove(string assemblyName, out Assembly assembly);

    /// <summary>
    /// Attempts to get the assembly from the cache.
    /// </summary>
    /// <param name="assemblyName">The full name of the assembly.</param>
    /// <param name="assembly">The assembly from the cache.</param>
    /// <returns><c>true</c> if the assembly was found in the cache, otherwise <c>false</c>.</returns>
    bool TryGetValue(string assemblyName, out Assembly assembly);

    /// <summary>
    /// Adds an assembly to the cache in a thread-safe manner.
    /// </summary>
    /// <param name="assemblyName">The full name of the assembly.</param>
    /// <param name="assembly">The assembly.</param>
    /// <param name="updateValueFactory">The operation executed if the assembly is already present in the cache.</param>
    void AddOrUpdate(string assemblyName, Assembly assembly, Func<string, Assembly, Assembly> updateValueFactory);
  }
}
