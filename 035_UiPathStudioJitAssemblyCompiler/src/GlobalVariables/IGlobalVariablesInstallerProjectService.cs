/*
 * Installs global variables either from an explicit directory, language and definitions, or from a
 * ProjectWrapperData; each path reports a success flag. The parameterless getters then expose the
 * current assembly, a string-to-Type map and the current definitions as a read-only collection.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using UiPath.Project;
using UiPath.Studio.Contracts.Project;

namespace UiPath.Studio.JitAssemblyCompiler.GlobalVariables;

public interface IGlobalVariablesInstallerProjectService
{
    Task<bool> Install(string projectDirectory, ExpressionLanguage expressionLanguage,
        IEnumerable<GlobalVariableDefinition> variables);

    Task<bool> Install(ProjectWrapperData projectData);
        
    /// <summary>
    /// Gets the global variables assembly
    /// </summary>
    Assembly GetCurrentAssembly();

    /// <summary>
    /// List all global variables in the source and their associated types
    /// </summary>
    Dictionary<string, System.Type> GetCurrentVariablesTypes();

    /// <summary>
    /// List all global variables in the source and their full info
    /// </summary>
    IReadOnlyCollection<GlobalVariableDefinition> GetCurrentGlobalVariables();
}
