/*
 * Persists each bundle's state as camel-case JSON in BundleState.json, inside the folder derived
 * from the project directory and the workflow state's BundleHash. Both readers return null when
 * the file is missing and also on any failure. SaveBundleStateAsync builds the state from the
 * given assemblies, writes it, traces any write failure instead of throwing, and returns the state
 * either way.
 */
using System.IO.Abstractions;
using System.Text.Json;
using UiPath.Shared;
using UiPath.Studio.JitAssemblyCompiler.Helpers;
using UiPath.Studio.JitAssemblyCompiler.JitAssemblyStoreServices.Interfaces;
using UiPath.StudioCommon.CustomEntities;

namespace UiPath.Studio.JitAssemblyCompiler.JitAssemblyStoreServices;

/// <summary>
/// Reads and writes the state of a bundle folder (.local/.customtypes/EntitiesBundle_{hash}): which
/// assemblies it holds, from which provider and in which namespace.
/// </summary>
internal sealed class JitAssemblyBundleStateSerializer : IJitAssemblyBundleStateSerializer
{
    private const string BundleStateFileName = "BundleState.json";
    /// <summary>
    /// A single static options instance, so reads and writes agree on camel-case property names.
    /// </summary>
    private static readonly JsonSerializerOptions StateSerializationOptions = new()
    {
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase
    };

    private readonly IFileSystem _fileSystem;

    public JitAssemblyBundleStateSerializer(IFileSystem fileSystem)
    {
        _fileSystem = fileSystem;
    }

    public BundleArchivedState GetBundleStateFromDisk(string projectDirectory, WorkflowState workflowState)
    {
        try
        {
            var bundleStateFile = GetBundleStatePath(projectDirectory, workflowState);
            // A bundle that has never been saved reads as null.
            if (!_fileSystem.File.Exists(bundleStateFile))
                return null;

            return JsonSerializer.Deserialize<BundleArchivedState>(_fileSystem.File.ReadAllText(bundleStateFile), StateSerializationOptions);
        }
        catch
        {
            // A parse or I/O failure also reads as null, so callers see the same result as for a
            // missing file.
            return null;
        }
    }

    public async ValueTask<BundleArchivedState> GetBundleStateFromDiskAsync(string projectDirectory, WorkflowState workflowState, string bundleStateFullPath = null)
    {
        try
        {
            // When an explicit full path is given, it is used as is, and the project directory and
            // hash are ignored.
            var bundleStateFile = bundleStateFullPath ?? GetBundleStatePath(projectDirectory, workflowState);
            if (!_fileSystem.File.Exists(bundleStateFile))
                return null;

            // The stream stays open until the asynchronous deserialisation completes, and is then
            // disposed.
            using var fileStream = _fileSystem.File.OpenRead(bundleStateFile);
            return await JsonSerializer.DeserializeAsync<BundleArchivedState>(fileStream, StateSerializationOptions);
        }
        catch
        {
            return null;
        }
    }

    public async ValueTask<BundleArchivedState> SaveBundleStateAsync(string projectDirectory, WorkflowState workflowState, IEnumerable<CustomTypesAssembly> assemblies)
    {
        var bundleState = new BundleArchivedState
        {
            AssemblyStates = assemblies
                .GroupBy(assembly => assembly.AssemblyName)
                .ToDictionary(group => group.Key, group => new ArchivedAssemblyState
                {
                    ProviderName = group.First().ProviderName,
                    Namespace = group.First().Namespace,
                })
        };

        try
        {
            var bundleStateFile = GetBundleStatePath(projectDirectory, workflowState);
            // Creates the bundle folder when it does not exist yet.
            _fileSystem.Directory.CreateDirectory(_fileSystem.Path.GetDirectoryName(bundleStateFile));
            // File.Create truncates an existing state file before the new JSON is written.
            using var fileStream = _fileSystem.File.Create(bundleStateFile);
            await JsonSerializer.SerializeAsync(fileStream, bundleState, StateSerializationOptions);
        }
        catch (Exception ex)
        {
            // Failures are only traced. The state is still returned even though it may not be on
            // disk.
            ex.Trace();
        }

        return bundleState;
    }

    /// <summary>
    /// The path is the JIT resource folder for the directory name derived from BundleHash, plus
    /// "BundleState.json".
    /// </summary>
    private static string GetBundleStatePath(string projectDirectory, WorkflowState workflowState)
        => Path.Combine(JitAssemblyUtils.GetJitResourcePath(projectDirectory, JitAssemblyUtils.GetDirectoryName(workflowState.BundleHash)), BundleStateFileName);
}
