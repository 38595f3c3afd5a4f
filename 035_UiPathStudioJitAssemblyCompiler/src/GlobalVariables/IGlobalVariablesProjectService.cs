using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace UiPath.Studio.JitAssemblyCompiler.GlobalVariables;

/// <summary>
/// Provides global variables to the Studio project
/// <para>
/// It manages the lifecycle of global variables when a workflow project is opened
/// If a global variable is not used in the studio project, it is not installed as part of the studio project
/// </para>
/// </summary>
public interface IGlobalVariablesProjectService : IDisposable
{
    /// <summary>
    /// Stores the global variables, creating all the needed files
    /// </summary>
    Task StoreVariables(IEnumerable<GlobalVariableDefinition> variables);

    /// <summary>
    /// Returns the currently installed variables in Studio Project
    /// </summary>
    Dictionary<string, GlobalVariableDefinition> GetCurrentlyLoadedVariables();

    /// <summary>
    /// Returns the currently installed variables types
    /// </summary>
    Dictionary<string, Type> GetCurrentlyLoadedVariablesTypes();
}
