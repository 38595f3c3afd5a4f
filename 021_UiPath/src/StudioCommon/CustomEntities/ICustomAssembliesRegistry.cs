namespace UiPath.StudioCommon.CustomEntities;

/// <summary>
/// The interface that defines the contract of the registry of custom assemblies.
/// </summary>
public interface ICustomAssembliesRegistry : ICustomAssembliesProviderContext
{
    /// <summary>
    /// Returns a bool denoting if the assembly is discarded.
    /// </summary>
    /// <param name="assemblyName">The assembly's name.</param>
    bool IsDiscarded(string assemblyName);

    /// <summary>
    /// Occurs when [changed].
    /// </summary>
    event AsyncEventHandler<CustomAssembliesChangedArgs> Changed;

    /// <summary>
    /// Loads all custom assemblies from the providers into the registry.
    /// Providers that have been marked discarded in the <paramref name="state"/> will not be loaded.
    /// </summary>
    /// <param name="referencedAssemblyNames">The assemblies to load.</param>
    /// <param name="state">The state that contains the JIT info cache and other data.</param>
    /// <param name="callbackObject">The class providing methods that can be called by the loader at different steps of the process.</param>
    ValueTask LoadAsync(IReadOnlyList<string> referencedAssemblyNames, WorkflowState state, ILoadCustomAssembliesCallbackObject callbackObject);

    /// <summary>
    /// Gets the compilations.
    /// </summary>
    ValueTask<IReadOnlyList<Tuple<string, MemoryStream>>> GetCompilations();

    /// <summary>
    /// Saves all custom assemblies from the providers into the state.
    /// </summary>
    /// <param name="cancellationToken">Token used to cancel the operation.</param>
    /// <returns>The state object.</returns>
    ValueTask<WorkflowState> SaveAsync(CancellationToken cancellationToken);
}
