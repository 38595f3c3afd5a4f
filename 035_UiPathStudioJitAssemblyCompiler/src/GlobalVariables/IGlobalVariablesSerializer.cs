/*
 * Adds to the file reader a way to reduce a whole sequence of definitions to a single string.
 */
using System.Collections.Generic;

namespace UiPath.Studio.JitAssemblyCompiler.GlobalVariables;

public interface IGlobalVariablesSerializer : IGlobalVariablesFileReader
{
    /// <summary>
    /// Generates a unique reference for a list of global variables
    /// </summary>
    string GetUniqueSerializationReference(IEnumerable<GlobalVariableDefinition> variables);
}
