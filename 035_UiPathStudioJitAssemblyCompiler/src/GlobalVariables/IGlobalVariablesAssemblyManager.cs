/*
 * Produces global-variable assemblies, either by loading one from a path or by compiling variable
 * definitions for an expression language.
 */
using System.Collections.Generic;
using System.Reflection;
using UiPath.Project;

namespace UiPath.Studio.JitAssemblyCompiler.GlobalVariables;

public interface IGlobalVariablesAssemblyManager
{
    Assembly LoadFromPath(string projectDirectory, string assemblyPath);
    
    Assembly GenerateCorrespondingAssembly(ExpressionLanguage language, string projectDirectory,
        IEnumerable<GlobalVariableDefinition> variables);
}
