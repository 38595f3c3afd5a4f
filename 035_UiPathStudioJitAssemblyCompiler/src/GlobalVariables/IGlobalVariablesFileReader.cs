/*
 * Given only a project directory, returns the global variable definitions and, separately, the
 * full path of the JSON file behind them.
 */
using System.Collections.Generic;

namespace UiPath.Studio.JitAssemblyCompiler.GlobalVariables;

/// <summary>
/// This interface is used by the debugger to read global variables (from the Global Variables JSON) with the intention of register them in the expression context.
/// </summary>
public interface IGlobalVariablesFileReader
{
    IEnumerable<GlobalVariableDefinition> LoadGlobalVariables(string projectDirectory);

    string GetJsonFullPath(string projectDirectory);
}
