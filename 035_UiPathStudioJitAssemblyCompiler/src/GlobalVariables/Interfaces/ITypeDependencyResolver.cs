/*
 * Works out which assemblies the compiled global variables need, from their types, the Roslyn
 * syntax trees and the expression language. It can also list every dependency.
 */
using System.Collections.Generic;
using System.Reflection;
using Microsoft.CodeAnalysis;
using UiPath.Project;

namespace UiPath.Studio.JitAssemblyCompiler.GlobalVariables.Interfaces;

public interface ITypeDependencyResolver
{
    IEnumerable<Assembly> GetRequiredDependencies(IEnumerable<System.Type> globalVariablesTypes,
        IEnumerable<SyntaxTree> syntaxTrees, ExpressionLanguage expressionLanguage);

    IEnumerable<Assembly> GetAllDependencies();
}
