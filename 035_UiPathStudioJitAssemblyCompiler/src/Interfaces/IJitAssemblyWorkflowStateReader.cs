/*
 * Single read-only accessor that returns a hash string from a project's on-disk workflow state.
 */
namespace UiPath.Studio.JitAssemblyCompiler.Interfaces;

public interface IJitAssemblyWorkflowStateReader
{
    /// <summary>
    /// Method for Shell until we move away from JIT file format
    /// </summary>
    /// <param name="projectDirectory">Projects directory</param>
    /// <returns>Current bundle hash on disk</returns>
    string GetWorkflowStateBundleHashFromDisk(string projectDirectory);
}
