using System.Collections.Generic;
using System.Threading.Tasks;

namespace UiPath.Studio.Workflow.Shared.GlobalVariables;

/// <summary>
/// This interface defines the methods used to access the GlobalVariablesValues.json file from the project fs.
/// </summary>
public interface IGlobalVariablesFileReader
{
    /// <summary>
    /// Tries to deserialize the json file and returns the global variable definitions. 
    /// </summary>
    /// <param name="projectDirectory">The path of the project.</param>
    /// <returns>A collection of GlobalVariableDefinition objects.</returns>
    IEnumerable<GlobalVariableDefinition> LoadGlobalVariables(string projectDirectory);

    /// <summary>
    /// Returns the full path of the GlobalVariablesValues.json.
    /// </summary>
    /// <param name="projectDirectory">The path of the project.</param>
    /// <returns>The json path as a string.</returns>
    string GetJsonFullPath(string projectDirectory);
}

/// <summary>
/// This interface defines the methods used to access the GlobalVariablesValues.json file from the project fs. Besides the basic read functionalities, it also saves 
/// the json when the variables are modified by the user.
/// </summary>
public interface IGlobalVariablesFileWriter : IGlobalVariablesFileReader
{
    /// <summary>
    /// Saves the serialized live status of the global variables.
    /// </summary>
    /// <param name="projectDirectory">The path of the project directory.</param>
    /// <param name="variables">The global variable collection.</param>
    /// <returns>The boolean value of the operation succeeded or not.</returns>
    Task<bool> SaveGlobalVariablesJson(string projectDirectory, IEnumerable<GlobalVariableDefinition> variables);
}

/// <summary>
/// This interface defines the methods used to access the GlobalVariablesValues.json file from the project fs and return its information for the purpose of JIT.
/// That's why we need methods to access a section of the json file or to create a unique serialization reference.
/// </summary>
public interface IGlobalVariablesSerializer : IGlobalVariablesFileReader
{
    /// <summary>
    /// Tries to create a unique serialization reference for the GlobalVariables from their names and types,
    /// so that later it can be used in code generation.
    /// We want to know when the names or types of GlobalVariables are modified in order to trigger a reassembly, refreshing or recompile of the code.
    /// </summary>
    /// <param name="variables">The global variable collection.</param>
    /// <returns>The unique serialization hash string.</returns>
    string GetUniqueSerializationReference(IEnumerable<GlobalVariableDefinition> variables);
}
