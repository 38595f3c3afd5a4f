/*
 * Reads and writes the workflow state as camelCase JSON in a JitCustomTypes.json file at the
 * project's versioned JIT resource path. Both readers return null for a missing file and for any
 * read or parse failure, so callers treat a corrupt file the same as having no state. The writer
 * traces any failure and swallows it.
 */
using System.IO.Abstractions;
using System.Text.Json;

using UiPath.Shared;
using UiPath.Shared.Extensions;
using UiPath.Studio.JitAssemblyCompiler.Helpers;
using UiPath.Studio.JitAssemblyCompiler.JitAssemblyStoreServices.Interfaces;
using UiPath.StudioCommon.CustomEntities;

namespace UiPath.Studio.JitAssemblyCompiler.JitAssemblyStoreServices;
internal sealed class JitAssemblyWorkflowStateSerializer : IJitAssemblyWorkflowStateSerializer
{
    /// <summary>
    /// Shared by reading and writing so property names match in both directions; for example
    /// BundleHash is written and read as "bundleHash".
    /// </summary>
    private static readonly JsonSerializerOptions StateSerializationOptions = new()
    {
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase
    };

    private readonly IFileSystem _fileSystem;

    public JitAssemblyWorkflowStateSerializer(IFileSystem fileSystem)
    {
        _fileSystem = fileSystem;
    }

    public WorkflowState? GetWorkflowStateFromDisk(string projectDirectory)
    {
        try
        {
            string workflowStateFile = JitAssemblyUtils.GetJitResourceVersionedPath(projectDirectory, "JitCustomTypes.json");

            if (!_fileSystem.File.Exists(workflowStateFile))
                return null;

            return JsonSerializer.Deserialize<WorkflowState>(_fileSystem.File.ReadAllText(workflowStateFile), StateSerializationOptions);
        }
        catch
        {
            return null;
        }
    }

    public async ValueTask<WorkflowState?> GetWorkflowStateFromDiskAsync(string projectDirectory)
    {
        try
        {
            string workflowStateFile = JitAssemblyUtils.GetJitResourceVersionedPath(projectDirectory, "JitCustomTypes.json");

            if (!_fileSystem.File.Exists(workflowStateFile))
                return null;

            using Stream? fileStream = _fileSystem.File.OpenRead(workflowStateFile);
            // Async counterpart of GetWorkflowStateFromDisk that deserializes straight from the
            // opened stream instead of reading the whole text first.
            return await JsonSerializer.DeserializeAsync<WorkflowState>(fileStream, StateSerializationOptions);
        }
        catch
        {
            return null;
        }
    }

    public async ValueTask SaveWorkflowStateAsync(string projectDirectory, WorkflowState workflowState)
    {
        try
        {
            string workflowStateFile = JitAssemblyUtils.GetJitResourceVersionedPath(projectDirectory, "JitCustomTypes.json");

            using Stream fileStream = _fileSystem.File.Create(workflowStateFile);
            // File.Create truncates an existing file, so each save fully replaces the previous
            // state.
            await JsonSerializer.SerializeAsync(fileStream, workflowState, StateSerializationOptions);
            await fileStream.DisposeAsync();
        }
        catch (Exception ex)
        {
            ex.Trace();
        }
    }
}
