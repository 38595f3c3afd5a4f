/*
 * Exposes a project's JIT assembly paths to the shell app by forwarding to the schema reader.
 */
using UiPath.Studio.JitAssemblyCompiler.Interfaces;

namespace UiPath.Studio.JitAssemblyCompiler.Services;

/// <summary>
/// Implements operations that interact with the shell app
/// </summary>
public sealed class JitAssemblyShellService : IJitAssemblyShellService
{
    private readonly IJitAssemblySchemaReader _jitAssemblySchemaReader;

    public JitAssemblyShellService(IJitAssemblySchemaReader jitAssemblySchemaReader)
    {
        _jitAssemblySchemaReader = jitAssemblySchemaReader;
    }

    public IEnumerable<string> GetAssemblies(string projectDirectory)
    {
        // No provider name is passed, so paths for every provider in the schema are returned.
        return _jitAssemblySchemaReader.GetAssemblyPathsFromSchema(projectDirectory);
    }
}
