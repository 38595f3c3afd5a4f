/*
 * Reads and writes the archived bundle state tied to a WorkflowState in a project directory,
 * synchronously or asynchronously. Saving builds the state from a set of CustomTypesAssembly
 * instances.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UiPath.StudioCommon.CustomEntities;

namespace UiPath.Studio.JitAssemblyCompiler.JitAssemblyStoreServices.Interfaces;

public interface IJitAssemblyBundleStateSerializer
{
    BundleArchivedState GetBundleStateFromDisk(string projectDirectory, WorkflowState workflowState);
    ValueTask<BundleArchivedState> GetBundleStateFromDiskAsync(string projectDirectory, 
        WorkflowState workflowState, string bundleStateFullPath = null);
    ValueTask<BundleArchivedState> SaveBundleStateAsync(string projectDirectory, WorkflowState workflowState,
        IEnumerable<CustomTypesAssembly> assemblies);
}
