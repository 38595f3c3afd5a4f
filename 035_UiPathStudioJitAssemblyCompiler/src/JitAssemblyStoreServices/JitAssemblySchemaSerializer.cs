using System.IO.Abstractions;
using Newtonsoft.Json;
using UiPath.Studio.JitAssemblyCompiler.Helpers;
using UiPath.Studio.JitAssemblyCompiler.JitAssemblyStoreServices.Interfaces;
using UiPath.StudioCommon.CustomEntities;

namespace UiPath.Studio.JitAssemblyCompiler.JitAssemblyStoreServices;

/// <summary>
/// Reads and writes the project's JitCustomTypesSchema.json (.project folder): the compiler commands
/// the generated assemblies are made from.
/// </summary>
internal sealed class JitAssemblySchemaSerializer : IJitAssemblySchemaWriter
{
    private const string JitAssemblySchemaFileName = "JitCustomTypesSchema.json";
    private static readonly JsonSerializerSettings SerializerSettings = new() { Formatting = Formatting.Indented };

    private readonly IFileSystem _fileSystem;

    public JitAssemblySchemaSerializer(IFileSystem fileSystem)
    {
        _fileSystem = fileSystem;
    }

    public JitAssemblySchema GetJitAssemblySchema(string projectDirectory)
    {
        var schemaPath = JitAssemblyUtils.GetJitResourceVersionedPath(projectDirectory, JitAssemblySchemaFileName);
        var schema = _fileSystem.File.Exists(schemaPath)
            ? JsonConvert.DeserializeObject<JitAssemblySchema>(_fileSystem.File.ReadAllText(schemaPath), SerializerSettings)
            : null;
        schema ??= new JitAssemblySchema();
        schema.JitAssemblyCompilerCommands ??= new();
        return schema;
    }

    /// <summary>
    /// Adds the command to the schema in place of the commands of the same entity (key name). A
    /// command of the same assembly that is there already stays, unless overwrite is set.
    /// </summary>
    /// <returns>The assembly names the schema held for that entity before.</returns>
    public IReadOnlyList<string> AppendCommandToSchema(string projectDirectory, JitAssemblyCompilerCommand compilerCommand, bool overwrite = false)
    {
        var schema = GetJitAssemblySchema(projectDirectory);
        var present = schema.JitAssemblyCompilerCommands
            .Where(command => command.EntityAssemblyKey?.Name == compilerCommand.EntityAssemblyKey?.Name)
            .ToList();
        if (!overwrite && present.Any(command => command.EntityAssemblyKey.AssemblyName == compilerCommand.EntityAssemblyKey?.AssemblyName))
        {
            return present.Select(command => command.EntityAssemblyKey.AssemblyName).ToList();
        }

        schema.JitAssemblyCompilerCommands.RemoveAll(present.Contains);
        schema.JitAssemblyCompilerCommands.Add(compilerCommand);
        schema.BundleHash = JitAssemblyUtils.GetSignature(schema.JitAssemblyCompilerCommands.Select(command => command.EntityAssemblyKey.AssemblyName));

        var schemaPath = JitAssemblyUtils.GetJitResourceVersionedPath(projectDirectory, JitAssemblySchemaFileName);
        _fileSystem.Directory.CreateDirectory(_fileSystem.Path.GetDirectoryName(schemaPath));
        _fileSystem.File.WriteAllText(schemaPath, JsonConvert.SerializeObject(schema, SerializerSettings));
        return present.Select(command => command.EntityAssemblyKey.AssemblyName).ToList();
    }
}
