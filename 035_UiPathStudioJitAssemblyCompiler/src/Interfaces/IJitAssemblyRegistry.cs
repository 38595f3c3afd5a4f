/*
 * Registry of JIT assemblies for a project. InitializeAsync fills it, the getters expose loaded
 * assemblies and their paths, and JitAssembliesUpdated notifies async handlers.
 * ClearPreviousWorkflowStates resets it per project directory.
 */
using System.Collections.Generic;
using System.Activities.Expressions;
using System.Reflection;
using System.Threading.Tasks;
using UiPath.Shared;

namespace UiPath.Studio.JitAssemblyCompiler.Interfaces;

public interface IJitAssemblyRegistry
{
    event AsyncEventHandler<JitAssembliesEventArgs> JitAssembliesUpdated;
    /// <summary>
    /// Compiles JIT assemblies based on the project JSON and adds them to the registry.
    /// </summary>
    ValueTask InitializeAsync(string projectDirectory);

    /// <summary>
    /// Cleans the workflow states and resets the registry.
    /// Remaining workflow states could break the build since they will likely reference unavailable entities. 
    /// </summary>
    Task ClearPreviousWorkflowStates(string projectDirectory);
    /// <summary>
    /// Retrieves all the already loaded JIT assemblies 
    /// </summary>
    IReadOnlyCollection<Assembly> GetAllJitAssemblies();

    bool IsDiscardedJitAssembly(Assembly assembly);

    IReadOnlyCollection<string> GetAllJitAssembliesPaths(string projectDirectory);

    /// <summary>
    /// references is passed by ref, so an implementation may replace the caller's list instance
    /// itself, not just its items.
    /// </summary>
    void SetAssemblyReferences(ref IList<AssemblyReference> references);
}
