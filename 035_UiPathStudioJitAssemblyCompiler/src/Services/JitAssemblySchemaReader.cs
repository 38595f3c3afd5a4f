/*
 * Locates a project's JIT-compiled custom type assemblies by reading JitCustomTypesSchema.json at
 * the path given by GetJitResourceVersionedPath. A private helper loads the schema's compiler
 * commands, and both public methods can filter them by provider name. One method returns the
 * commands' entity keys. The other turns the commands into .dll paths inside a folder named after
 * a project hash, taken from the workflow state reader or else from a signature over the schema's
 * assembly names.
 */
using System.IO.Abstractions;
using Newtonsoft.Json;
using UiPath.Studio.JitAssemblyCompiler.Helpers;
using UiPath.Studio.JitAssemblyCompiler.Interfaces;

namespace UiPath.Studio.JitAssemblyCompiler.Services;

public sealed class JitAssemblySchemaReader : IJitAssemblySchemaReader
{
    private readonly IFileSystem _fileSystem;
    private readonly IJitAssemblyWorkflowStateReader _jitAssemblyWorkflowStateReader;

    public JitAssemblySchemaReader(
        IFileSystem fileSystem, IJitAssemblyWorkflowStateReader jitAssemblyWorkflowStateSerializer)
    {
        _fileSystem = fileSystem;
        _jitAssemblyWorkflowStateReader = jitAssemblyWorkflowStateSerializer;
    }

    /// <summary>
    /// Example: with a stored bundle hash H and commands for assemblies A and B, the result is
    /// A.dll and B.dll under the folder derived from H. The sequence is lazy, so the paths are
    /// built only when it is enumerated.
    /// </summary>
    public IEnumerable<string> GetAssemblyPathsFromSchema(string projectDirectory, string? providerName = null)
    {
        var assemblyCompilerCommands = GetAssemblyCompilerCommands(projectDirectory);
        
        if (assemblyCompilerCommands == null)
        {
            return [];
        }

        var commands = providerName is null
            ? assemblyCompilerCommands
            : assemblyCompilerCommands.Where(cmd => cmd.ProviderName == providerName);

        // The fallback signature covers every command in the schema, not only the filtered ones,
        // so the folder does not change with the requested provider.
        var currentProjectHash = _jitAssemblyWorkflowStateReader.GetWorkflowStateBundleHashFromDisk(projectDirectory)
            ?? JitAssemblyUtils.GetSignature(assemblyCompilerCommands.Select(command => command.EntityAssemblyKey.AssemblyName));

        var destinationFolder =
            JitAssemblyUtils.GetJitResourcePath(projectDirectory,
                JitAssemblyUtils.GetDirectoryName(currentProjectHash));

        return commands.Select(command =>
            _fileSystem.Path.Combine(destinationFolder, command.EntityAssemblyKey.AssemblyName + ".dll"));
    }

    public IReadOnlyCollection<EntityAssemblyKeyLight> GetAssemblyEntitiesFromSchema(string projectDirectory,
        string? providerName = null)
    {
        var assemblyCompilerCommands = GetAssemblyCompilerCommands(projectDirectory);

        if (assemblyCompilerCommands == null)
        {
            return [];
        }

        var commands = providerName is null
            ? assemblyCompilerCommands
            : assemblyCompilerCommands.Where(cmd => cmd.ProviderName == providerName);

        var ret = new List<EntityAssemblyKeyLight>();
        ret.AddRange(commands.Select(command => command.EntityAssemblyKey));

        return ret;
    }

    private IReadOnlyCollection<JitAssemblyCompilerCommandLight>? GetAssemblyCompilerCommands(string projectDirectory)
    {
        var jitAssemblyCompilerCommands = _fileSystem.File.Exists(JitAssemblyUtils.GetJitResourceVersionedPath(projectDirectory, "JitCustomTypesSchema.json")) 
            ? JsonConvert.DeserializeObject<JitAssemblySchemaLight>(_fileSystem.File.ReadAllText(JitAssemblyUtils.GetJitResourceVersionedPath(projectDirectory, "JitCustomTypesSchema.json"))) 
            : null;
        
        // A missing file, a null document, a null list and an empty list all become null, and both
        // public methods turn that into an empty result. JSON parse errors are not caught here and
        // reach the caller.
        if (jitAssemblyCompilerCommands?.JitAssemblyCompilerCommands?.Any() != true)
        {
            return null;
        }

        return jitAssemblyCompilerCommands.JitAssemblyCompilerCommands;
    }

    private sealed record JitAssemblySchemaLight
    {
        public IReadOnlyCollection<JitAssemblyCompilerCommandLight>? JitAssemblyCompilerCommands { get; set; }
    }

    private sealed record JitAssemblyCompilerCommandLight
    {
        public string ProviderName { get; set; }

        public EntityAssemblyKeyLight EntityAssemblyKey { get; set; }
    }
}
