namespace UiPath.StudioCommon.CustomEntities;

/// <summary>
/// The class in charge of generating and managing the lifetime of types from the user's tenant for the PA related services.
/// </summary>
public interface ICustomAssembliesProvider
{
    /// <summary>
    /// Returns the name of the type provider.
    /// Should be equal to the value in <see cref="CustomTypeProviderNames"/>.
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Initializes the context.
    /// </summary>
    /// <param name="customAssemblies">Provider's custom assemblies.</param>
    ValueTask Initialize(IEnumerable<CustomTypesAssembly> customAssemblies);

    /// <summary>
    /// Returns an async enumerable that contains the compilation requirements.
    /// Includes facades and the runtime assemblies.
    /// </summary>
    IAsyncEnumerable<Tuple<string, MemoryStream>> GetCompilationRequiredReferences();

    /// <summary>
    /// Adds the specific parameter for the current provider to the assembly generate command, if required.
    /// </summary>
    /// <param name="command">Provides the context in which the code generation service operates..</param>
    JitAssemblyCompilerCommand AddSchemaParameters(JitAssemblyCompilerCommand command);

    /// <summary>
    /// Returns the assembly's raw bytes for a RawCustomTypesAssembly.
    /// </summary>
    /// <param name="command">Provides the context in which the code generation service operates.</param>
    ValueTask<RawCustomTypesAssembly> GenerateAssemblyAsync(JitAssemblyCompilerCommand command);
}
