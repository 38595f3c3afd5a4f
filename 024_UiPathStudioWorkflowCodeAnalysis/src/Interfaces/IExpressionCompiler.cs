using System.Collections.Generic;

using Microsoft.CodeAnalysis;

using UiPath.Project;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.Workflow.CodeAnalysis.ExpressionCompiler;

namespace UiPath.Studio.Workflow.CodeAnalysis.Interfaces
{
    /// <summary>
    /// Generates a semantically-complete compilation object for a given document and compiler options.
    /// Dependent on the language.
    /// </summary>
    public interface IExpressionCompiler
    {
        ExpressionLanguage ExpressionLanguage { get; }

        /// <summary>
        /// Creates a compilation from a root expression. Used for showing autocomplete suggestions, or assessing correctness.
        /// </summary>
        /// <param name="expressionTexts">Root expressions.</param>
        /// <param name="namespaces">Set of namespaces that should be imported with the expressions. Empty set by default.</param>
        /// <param name="assemblyNames">Set of assembly dll names that should be imported with the expression.</param>
        /// <param name="variables">Variables of the declaring scope</param>
        /// <returns>The generated compilation that could also be used for Roslyn IntelliSense.</returns>
        Compilation Compile(IEnumerable<string> expressionTexts, IEnumerable<string> namespaces, IEnumerable<string> assemblyNames, IEnumerable<IVariableModel> variables);

        /// <summary>
        /// Creates a compilation, given a declaring scope, its expressions, and some bundling information.
        /// </summary>
        /// <param name="rootExpressions">Scope of the declaration.</param>
        /// <param name="namespaces">Set of namespaces that should be imported with the expressions. Empty set by default.</param>
        /// <param name="assemblyNames">Set of assembly dll names that should be imported with the expression.</param>
        /// <returns>The generated compilation that could also be used for Roslyn IntelliSense.</returns>
        Compilation Compile(IEnumerable<ExpressionsInScope> rootExpressions, IEnumerable<string> namespaces,IEnumerable<string> assemblyNames);
    }
}
