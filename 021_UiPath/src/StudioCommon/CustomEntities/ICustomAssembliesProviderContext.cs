namespace UiPath.StudioCommon.CustomEntities;

/// <summary>
/// The interface that defines the available operations on an ICustomAssembliesProvider context.
/// </summary>
public interface ICustomAssembliesProviderContext
{
    /// <summary>
    /// Generates the assembly's raw bytes and loads it into the context.
    /// </summary>
    ValueTask<CustomTypesAssembly> LoadGeneratedAssemblyAsync(LoadGeneratedAssemblyCommand command);

    /// <summary>
    /// Discards the generated assembly.
    /// </summary>
    /// <param name="command">The command information.</param>
    ValueTask DiscardGeneratedAssembly(DiscardGeneratedAssemblyCommand command);
}
