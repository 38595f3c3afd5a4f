/*
 * Reads a project's global variable definitions together with their source path. It compiles them
 * into an assembly plus a string-to-Type map, either from the project's own definitions or from a
 * supplied sequence.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using UiPath.Project;

namespace UiPath.Studio.JitAssemblyCompiler.GlobalVariables.Interfaces;

public interface IGlobalVariablesGenerator
{
    (string AssemblyPath, IEnumerable<GlobalVariableDefinition> Variables) GetProjectGlobalVariables(string projectDirectory);

    Task<(Assembly GeneratedAssembly, Dictionary<string, System.Type> varTypes)> GenerateGlobalVariablesAssembly(string projectDirectory,
        ExpressionLanguage expressionLanguage);

    Task<(Assembly GeneratedAssembly, Dictionary<string, System.Type> varTypes)> GenerateGlobalVariablesAssembly(string projectDirectory,
        ExpressionLanguage expressionLanguage, IEnumerable<GlobalVariableDefinition> variables);
}
