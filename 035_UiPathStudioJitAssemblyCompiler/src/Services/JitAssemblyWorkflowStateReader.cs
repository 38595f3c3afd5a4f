/*
 * Reads the bundle hash stored in the project's JitCustomTypes.json state file, returning null
 * whenever it cannot be obtained.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using System.IO.Abstractions;
using UiPath.Studio.JitAssemblyCompiler.Helpers;
using UiPath.Studio.JitAssemblyCompiler.Interfaces;

namespace UiPath.Studio.JitAssemblyCompiler.Services;

public sealed class JitAssemblyWorkflowStateReader : IJitAssemblyWorkflowStateReader
{
    /// <summary>
    /// System.Text.Json matches property names case-sensitively by default, so the camel-case
    /// policy is what maps a bundleHash key onto BundleHash.
    /// </summary>
    private static readonly JsonSerializerOptions StateSerializationOptions = new()
    {
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase
    };

    private readonly IFileSystem _fileSystem;

    public JitAssemblyWorkflowStateReader(IFileSystem fileSystem)
    {
        _fileSystem = fileSystem;
    }

    public string? GetWorkflowStateBundleHashFromDisk(string projectDirectory)
    {
        try
        {
            var statePath = JitAssemblyUtils.GetJitResourceVersionedPath(projectDirectory, "JitCustomTypes.json");
            if (!_fileSystem.File.Exists(statePath))
            {
                return null;
            }
            var result = JsonSerializer.Deserialize<WorkflowStateLight>(
                _fileSystem.File.ReadAllText(statePath),
                StateSerializationOptions);
            // A JSON null document leaves result null. The dereference then throws, and the catch
            // turns that into null, as it does for read or parse errors.
            return result.BundleHash;
        }
        catch
        {
            return null;
        }
    }

    private sealed record WorkflowStateLight
    {
        public string BundleHash { get; set; }
    }
}
