using System.Collections.Generic;

namespace UiPath.Studio.Workflow.Shared.JitCustomTypes;

/// <summary>
/// This interface defines the methods used to access the Bundle schema within the project.json.
/// </summary>
public interface IJitAssemblySchemaReader
{
    /// <summary>
    /// Tries to deserialize the json file and after it returns the assembly paths array from it.
    /// </summary>
    /// <param name="projectDirectory">The path of the project directory.</param>
    /// <returns>The path array as a string array.</returns>
    IEnumerable<string> GetAssemblyPathsFromSchema(string projectDirectory);
}

/// <summary>
/// Reads the workflow bundle state hash saved in project.json, which can be compared with a freshly
/// computed hash to tell whether the code base changed.
/// </summary>
public interface IJitAssemblyWorkflowStateReader
{
    /// <summary>
    /// Returns the WorkflowBundleState property, persisted in the project.json file as a hash string.
    /// </summary>
    /// <param name="projectDirectory">The path of the project directory.</param>
    /// <returns>A hash string that represents the code base.</returns>
    string GetWorkflowStateBundleHashFromDisk(string projectDirectory);
}
