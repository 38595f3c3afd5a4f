/*
 * Persists CustomTypesAssembly objects for a project directory and reads them back. The schema and
 * on-disk assemblies can be read, and single or batched assemblies stored against a WorkflowState.
 * Stale workflow states can be cleared. Generate arguments can be rebuilt from the schema for one
 * provider, given the assemblies already referenced.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using UiPath.Studio.JitAssemblyCompiler.CustomTypes;
using UiPath.StudioCommon.CustomEntities;

namespace UiPath.Studio.JitAssemblyCompiler.JitAssemblyStoreServices.Interfaces;

public interface IJitAssemblyStoreService
{
    /// <summary>
    /// Delete any remaining hash files, they are not valid anymore.
    /// </summary>
    ValueTask ClearPreviousWorkflowStates(string projectDirectory);
    /// <summary>
    /// Deserialize the assemblies from the Jit.json
    /// </summary>
    JitAssemblySchema GetJitAssemblySchema(string projectDirectory);
    /// <summary>
    /// Returns the assembly objects themselves, whereas GetAssemblyPathsFromDisk returns only paths
    /// and filters them by provider.
    /// </summary>
    IEnumerable<CustomTypesAssembly> GetAssembliesFromDisk(string projectDirectory);

    /// <summary>
    /// Stores the assembly on disk if it doesn't already exist.
    /// </summary>
    /// <returns>the file path where the assembly is stored</returns>
    string StoreAssembly(string projectDirectory, CustomTypesAssembly customTypesAssembly, WorkflowState workflowState);

    /// <summary>
    /// Stores the assemblies to disk, based on the compilation order
    /// </summary>
    /// <param name="overwrite"></param>
    /// <param name="workflowState">Can be optionally provided for re-storing the latest stored yet cleaned assembly in history</param>
    /// <param name="projectDirectory">Current project directory</param>
    /// <returns>The list of custom types assemblies that were compiled</returns>
    ValueTask<IEnumerable<CustomTypesAssembly>> TryStoreAssembliesOnDisk(
        string projectDirectory,
        WorkflowState workflowState,
        IEnumerable<CustomTypesAssembly> assemblies,
        bool overwrite = false);

    IEnumerable<CustomTypeGenerateArgs> GetAssembliesGenerateArgsFromSchema(
        string projectDirectory, string providerName, IReadOnlyCollection<Assembly> referencedAssemblies);

    /// <summary>
    /// providerName has no default here, unlike the optional provider filter on the schema reader.
    /// </summary>
    IEnumerable<string> GetAssemblyPathsFromDisk(string projectDirectory, string providerName);
}
