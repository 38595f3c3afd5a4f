/*
 * Filters Roslyn syntax nodes down to variable declarators or qualified names, choosing the C# or
 * Visual Basic node type from the expression language; any language other than CSharp is treated
 * as Visual Basic. The type dependency resolver chains these two filters to find the type names
 * written in global variable declarations.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.VisualBasic.Syntax;
using UiPath.Project;

namespace UiPath.Studio.JitAssemblyCompiler.GlobalVariables.AssemblyGenerator
{
    internal static class SyntaxUtils
    {
        /// <summary>
        /// Nodes of the other language's type are dropped, so a C# tree filtered as Visual Basic
        /// yields nothing.
        /// </summary>
        public static IEnumerable<SyntaxNode> ToVariableDeclaratorSyntax(
            this IEnumerable<SyntaxNode> nodes,
            ExpressionLanguage expressionLanguage)
        {
            return expressionLanguage == ExpressionLanguage.CSharp
                ? nodes.OfType<Microsoft.CodeAnalysis.CSharp.Syntax.VariableDeclaratorSyntax>().Cast<SyntaxNode>()
                : nodes.OfType<Microsoft.CodeAnalysis.VisualBasic.Syntax.VariableDeclaratorSyntax>().Cast<SyntaxNode>();
        }

        public static IEnumerable<SyntaxNode> ToQualifiedNameSyntax(
            this IEnumerable<SyntaxNode> nodes,
            ExpressionLanguage expressionLanguage)
        {
            return expressionLanguage == ExpressionLanguage.CSharp
                ? nodes.OfType<Microsoft.CodeAnalysis.CSharp.Syntax.QualifiedNameSyntax>().Cast<SyntaxNode>()
                : nodes.OfType<Microsoft.CodeAnalysis.VisualBasic.Syntax.QualifiedNameSyntax>().Cast<SyntaxNode>();
        }
    }
}
