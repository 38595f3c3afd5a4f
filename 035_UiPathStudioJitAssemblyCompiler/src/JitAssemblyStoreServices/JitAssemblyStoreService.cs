/*
 * Keeps compiled custom-type assemblies on disk, one folder per bundle hash under the project's
 * JIT assemblies directory, and rebuilds CustomTypesAssembly objects from those files. The saved
 * workflow state names the current bundle hash, the bundle state lists the assemblies stored for
 * that bundle, and the schema supplies each assembly's key and provider. TryStoreAssembliesOnDisk
 * writes the assembly bytes and then both state files, which is what later lets
 * GetAssembliesFromDisk find them. ClearPreviousWorkflowStates deletes every bundle folder except
 * the one the saved workflow state points to.
 */
using System.IO.Abstractions;
using System.Reflection;

using UiPath.Shared;
using UiPath.Shared.Extensions;
using UiPath.Studio.JitAssemblyCompiler.CustomTypes;
using UiPath.Studio.JitAssemblyCompiler.Helpers;
using UiPath.Studio.JitAssemblyCompiler.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.JitAssemblyStoreServices.Interfaces;
using UiPath.StudioCommon.CustomEntities;

namespace UiPath.Studio.JitAssemblyCompiler.JitAssemblyStoreServices;
internal sealed class JitAssemblyStoreService : IJitAssemblyStoreService
{
    private readonly IFileSystem _fileSystem;
    private readonly IJitAssemblySchemaWriter _jitAssemblySchemaWriter;
    private readonly IJitAssemblySchemaReader _jitAssemblySchemaReader;
    private readonly IJitAssemblyBundleStateSerializer _jitAssemblyBundleStateSerializer;
    private readonly IJitAssemblyWorkflowStateSerializer _jitAssemblyWorkflowStateSerializer;

    public JitAssemblyStoreService(IFileSystem fileSystem,
                                   IJitAssemblySchemaWriter jitAssemblySchemaWriter,
                                   IJitAssemblySchemaReader jitAssemblySchemaReader,
                                   IJitAssemblyBundleStateSerializer jitAssemblyBundleStateSerializer,
                                   IJitAssemblyWorkflowStateSerializer jitAssemblyWorkflowStateSerializer)
    {
        _fileSystem = fileSystem;
        _jitAssemblySchemaWriter = jitAssemblySchemaWriter;
        _jitAssemblySchemaReader = jitAssemblySchemaReader;
        _jitAssemblyBundleStateSerializer = jitAssemblyBundleStateSerializer;
        _jitAssemblyWorkflowStateSerializer = jitAssemblyWorkflowStateSerializer;
    }

    public JitAssemblySchema GetJitAssemblySchema(string projectDirectory)
    {
        return _jitAssemblySchemaWriter.GetJitAssemblySchema(projectDirectory);
    }

    public async ValueTask ClearPreviousWorkflowStates(string projectDirectory)
    {
        // Stays null when no workflow state is saved; then no folder equals it and every bundle
        // folder is deleted.
        string? currentAssembliesDirectory = null;
        WorkflowState? currentWorkflowState = _jitAssemblyWorkflowStateSerializer.GetWorkflowStateFromDisk(projectDirectory);
        if (currentWorkflowState != null)
            currentAssembliesDirectory = JitAssemblyUtils.GetJitResourcePath(projectDirectory, JitAssemblyUtils.GetDirectoryName(currentWorkflowState.BundleHash));

        // remove old assemblies from the JitAssemblies directory, keeping the current bundle
        string assembliesRootDirectory = JitAssemblyUtils.GetJitAssembliesLocalDirectory(projectDirectory);

        // If nothing was ever stored there is nothing to clear, and this also keeps
        // EnumerateDirectories from throwing on a missing folder.
        if (!_fileSystem.Directory.Exists(assembliesRootDirectory))
            return;

        // Each stale folder is deleted on its own thread-pool task and all tasks are awaited
        // together. A delete is tried up to 10 times, 500 ms apart, and rechecks that the folder
        // exists on each try, so a folder that is already gone counts as done.
        await Task.WhenAll(_fileSystem
         .Directory
         .EnumerateDirectories(assembliesRootDirectory)
         .Where(directory => !directory.Equals(currentAssembliesDirectory))
         .Select(directory => Task.Run(
                        () =>
                        {
                            ExceptionMethods.ExecuteWithRetry(
                                () =>
                                {
                                    if (_fileSystem.Directory.Exists(directory))
                                        _fileSystem.Directory.Delete(directory, true);
                                },
                                retryCount: 10,
                                delayInMs: 500,
                                false,
                                true);
                        })));
    }

    public IEnumerable<CustomTypesAssembly> GetAssembliesFromDisk(string projectDirectory)
    {
        //retrieve the workflow contextual state in the current project
        WorkflowState? workflowState = _jitAssemblyWorkflowStateSerializer.GetWorkflowStateFromDisk(projectDirectory);
        // Without a saved workflow state there is no bundle hash to locate the assembly folder by.
        if (workflowState == null)
            return Enumerable.Empty<CustomTypesAssembly>();

        //retrieve bundle contextual state for the current project
        BundleArchivedState? bundleArchivedState = _jitAssemblyBundleStateSerializer.GetBundleStateFromDisk(projectDirectory, workflowState);
        // The null-conditional comparison treats both a null and an empty AssemblyStates as
        // nothing stored.
        if (bundleArchivedState == null || bundleArchivedState.AssemblyStates?.Any() != true)
            return Enumerable.Empty<CustomTypesAssembly>();

        return GetAssembliesFromDiskInternal(projectDirectory, workflowState, bundleArchivedState);
    }

    public IEnumerable<string> GetAssemblyPathsFromDisk(string projectDirectory, string providerName)
    {
        return _jitAssemblySchemaReader.GetAssemblyPathsFromSchema(projectDirectory, providerName);
    }

    public IEnumerable<CustomTypeGenerateArgs> GetAssembliesGenerateArgsFromSchema(string projectDirectory, string providerName, IReadOnlyCollection<Assembly> referencedAssemblies)
    {
        // The schema is read when this method is called, but the query is lazy, so the args for
        // each command of the given provider are built and validated only as the result is
        // enumerated.
        return GetJitAssemblySchema(projectDirectory).JitAssemblyCompilerCommands
            .Where(compilerCommand => compilerCommand.ProviderName.Equals(providerName))
            .Select(compilerCommand =>
                    {
                        CustomTypeGenerateArgs args = new()
                                                        {
                                                            ReferencedAssemblies = referencedAssemblies,
                                                            CustomTypeName = compilerCommand.BundleOptions.EntitiesBundle?.Types?.FirstOrDefault()?.Name,
                                                            BundleOptions = compilerCommand.BundleOptions.ConvertToBundleOptions(),
                                                            EntitiesKey = compilerCommand.EntityAssemblyKey
                                                        };

                        return args.Validate<CustomTypeGenerateArgs>();
                    });
    }

    public WorkflowState GetWorkflowState(string projectDirectory)
    {
        // The state is derived from the entity assembly keys of all compiler commands in the
        // schema, regardless of provider.
        return JitAssemblyUtils.GetWorkflowState(GetJitAssemblySchema(projectDirectory).JitAssemblyCompilerCommands.Select(compilerCommand => compilerCommand.EntityAssemblyKey));
    }

    public async ValueTask<IEnumerable<CustomTypesAssembly>> TryStoreAssembliesOnDisk(string projectDirectory, WorkflowState workflowState, IEnumerable<CustomTypesAssembly> assemblies, bool overwrite = false)
    {
        // Same bundle-hash folder that GetAssembliesFromDiskInternal and StoreAssembly compute, so
        // files written here are the ones those methods look for.
        string currentAssembliesDirectory = JitAssemblyUtils.GetJitResourcePath(projectDirectory, JitAssemblyUtils.GetDirectoryName(workflowState.BundleHash));
        if (!_fileSystem.Directory.Exists(currentAssembliesDirectory))
            _fileSystem.Directory.CreateDirectory(currentAssembliesDirectory);

        foreach (CustomTypesAssembly assembly in assemblies)
        {
            string assemblyFullPath = _fileSystem.Path.Combine(currentAssembliesDirectory, $"{assembly.AssemblyName}.dll");
            // Existing files are kept unless overwrite is true. A write is tried up to 5 times,
            // 1000 ms apart; if it still fails the exception is traced and the loop moves on, so
            // that assembly has no file and the read-back below leaves it out.
            if (!_fileSystem.File.Exists(assemblyFullPath) || overwrite)
            {
                try
                {
                    ExceptionMethods.ExecuteWithRetry(() =>
                    {
                        _fileSystem.File.WriteAllBytes(assemblyFullPath, assembly.Bytes);
                    }, 5, 1000, true, true);
                }
                catch (Exception ex)
                {
                    ex.Trace();
                }
            }
        }

        // The bundle state is saved before the workflow state. The returned set is re-read from
        // disk, so it holds only assemblies whose file exists and whose name matches a schema
        // command, and it can be smaller than the input.
        BundleArchivedState bundleState = await _jitAssemblyBundleStateSerializer.SaveBundleStateAsync(projectDirectory, workflowState, assemblies);
        await _jitAssemblyWorkflowStateSerializer.SaveWorkflowStateAsync(projectDirectory, workflowState);
        return GetAssembliesFromDiskInternal(projectDirectory, workflowState, bundleState);
    }

    private IEnumerable<CustomTypesAssembly> GetAssembliesFromDiskInternal(string projectDirectory,
                                                                           WorkflowState workflowState,
                                                                           BundleArchivedState bundleState)
    {
        string assembliesRootDirectory = JitAssemblyUtils.GetJitResourcePath(projectDirectory, JitAssemblyUtils.GetDirectoryName(workflowState.BundleHash));
        JitAssemblySchema? assemblySchema = _jitAssemblySchemaWriter.GetJitAssemblySchema(projectDirectory);

        return bundleState.AssemblyStates
            .Select(assemblyState =>
            {
                // The state's key is used both as the file name and to match a command by
                // EntityAssemblyKey.AssemblyName, case-sensitively; for example key "Orders" maps
                // to "Orders.dll" in the bundle folder.
                string expectedAssemblyPath = _fileSystem.Path.Combine(assembliesRootDirectory, $"{assemblyState.Key}.dll");
                JitAssemblyCompilerCommand? compilerCommand = assemblySchema.JitAssemblyCompilerCommands.FirstOrDefault(command =>
                    command.EntityAssemblyKey.AssemblyName.Equals(assemblyState.Key)
                );
                // Entries with no file or no matching schema command become null and are dropped
                // by OfType below.
                if (!_fileSystem.File.Exists(expectedAssemblyPath) || compilerCommand == null)
                    return null;

                // Because Select is lazy, the bytes are read from disk again each time the
                // returned sequence is enumerated.
                CustomTypesAssembly result = new()
                {
                    AssemblyPath = expectedAssemblyPath,
                    Key = compilerCommand.EntityAssemblyKey,
                    Namespace = assemblyState.Value.Namespace,
                    ProviderName = compilerCommand.ProviderName,
                    Bytes = _fileSystem.File.ReadAllBytes(expectedAssemblyPath),
                };

                return result;
            }).OfType<CustomTypesAssembly>();
    }

    public string StoreAssembly(string projectDirectory, CustomTypesAssembly customTypesAssembly, WorkflowState workflowState)
    {
        string dirPath = JitAssemblyUtils.GetJitResourcePath(projectDirectory, JitAssemblyUtils.GetDirectoryName(workflowState.BundleHash));
        if (!_fileSystem.Directory.Exists(dirPath))
            _fileSystem.Directory.CreateDirectory(dirPath);

        string finalPath = _fileSystem.Path.Combine(dirPath, $"{customTypesAssembly.AssemblyName}.dll");

        // Unlike TryStoreAssembliesOnDisk, an existing file is never overwritten and no state file
        // is updated; the path is returned either way.
        if (!_fileSystem.File.Exists(finalPath))
            _fileSystem.File.WriteAllBytes(finalPath, customTypesAssembly.Bytes);

        return finalPath;
    }
}
