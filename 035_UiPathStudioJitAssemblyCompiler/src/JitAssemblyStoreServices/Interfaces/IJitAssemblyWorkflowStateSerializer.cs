/*
 * Loads a project's WorkflowState from disk, either synchronously or asynchronously, and saves one
 * back asynchronously. Every call takes the project directory as its location.
 */
using System.Threading.Tasks;
using UiPath.StudioCommon.CustomEntities;

namespace UiPath.Studio.JitAssemblyCompiler.JitAssemblyStoreServices.Interfaces;

public interface IJitAssemblyWorkflowStateSerializer
{
    /// <summary>
    /// Try to read the bundle state from disk represented by the project directory path provided
    /// </summary>
    /// <returns>a valid instance of <see cref="WorkflowState"/></returns>
    WorkflowState GetWorkflowStateFromDisk(string projectDirectory);
    ValueTask<WorkflowState> GetWorkflowStateFromDiskAsync(string projectDirectory);

    ValueTask SaveWorkflowStateAsync(string projectDirectory, WorkflowState workflowState);
}
