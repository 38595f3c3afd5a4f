/*
 * Picks a tokenizer by expression language name: C# gets the C# tokenizer, and every other name
 * gets the Visual Basic one.
 */
using UiPath.Project;
using UiPath.Studio.Workflow.CodeAnalysis.Utilities;

namespace UiPath.Studio.Workflow.CodeAnalysis
{
    public sealed class ExpressionAnalyzerFactory
    {
        public IExpressionTokenizer GetIExpressionAnalyzer(string expressionLanguage)
        {
            return expressionLanguage.FromLanguageName() == ExpressionLanguage.CSharp
                ? new CSharpExpressionTokenizer()
                : new VisualBasicExpressionTokenizer();
        }
    }
}
