/*
 * Adds saving to the reader, writing definitions for a project directory and returning a success
 * flag.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace UiPath.Studio.JitAssemblyCompiler.GlobalVariables;

public interface IGlobalVariablesFileWriter : IGlobalVariablesFileReader
{
    Task<bool> SaveGlobalVariablesJson(string projectDirectory, IEnumerable<GlobalVariableDefinition> variables);
}
