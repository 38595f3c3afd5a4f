/*
 * Creates a new expression compiler for the requested language on each call. Visual Basic and C#
 * are supported, and any other value throws NotImplementedException carrying the value's name. The
 * string overload converts a language name with FromLanguageName, then takes the same path.
 */
using System;

using UiPath.Studio.Workflow.CodeAnalysis.ExpressionCompiler;
using UiPath.Studio.Workflow.CodeAnalysis.Interfaces;
using UiPath.Studio.Workflow.CodeAnalysis.Utilities;

namespace UiPath.Studio.Workflow.CodeAnalysis.CodeAnalysis
{
    public static class ExpressionCompilerFactory
    {
        public static IExpressionCompiler GetIExpressionCompiler(Project.ExpressionLanguage language)
        {
            return language switch
            {
                Project.ExpressionLanguage.VisualBasic => new VisualBasicExpressionCompiler(),
                Project.ExpressionLanguage.CSharp => new CSharpExpressionCompiler(),
                _ => throw new NotImplementedException(language.ToString())
            };
        }

        public static IExpressionCompiler GetIExpressionCompiler(string language)
        {
            return GetIExpressionCompiler(language.FromLanguageName());
        }
    }
}
