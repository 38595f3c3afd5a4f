/*
 * Tokenizes a C# arithmetic expression into a flat token list and wraps the outcome, either tokens
 * or error messages, in an ArithmeticConditionTokenizerResult. Both public methods share
 * ParseInternal. It takes the node from CSharpExpressionTokenizer.GetFirstEquality and stops on
 * any error diagnostic anywhere in that node's syntax tree. Otherwise it walks node.Value with
 * CSharpArithmeticVisitor.
 */
using System.Linq;

using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;

using UiPath.Studio.Workflow.CodeAnalysis.Contracts;
using UiPath.Studio.Workflow.CodeAnalysis.LocalizationResources;

namespace UiPath.Studio.Workflow.CodeAnalysis.CSharp
{
    public sealed class CSharpArithmeticTokenizer :IArithmeticTokenizer
    {
        public ArithmeticConditionTokenizerResult Parse(string expression)
        {
            return ParseInternal(expression, false);
        }

        public ArithmeticConditionTokenizerResult ParseForPreview(string expression)
        {
            return ParseInternal(expression, true);
        }

        private ArithmeticConditionTokenizerResult ParseInternal(string expression, bool isPreview)
        {
            // Null or empty input is reported as valid, with no tokens and no errors.
            if (string.IsNullOrEmpty(expression))
            {
                return new ArithmeticConditionTokenizerResult(null, true, null);
            }

            var node = CSharpExpressionTokenizer.GetFirstEquality(expression);

            var errors = node.SyntaxTree.GetRoot().GetDiagnostics().Where(t => t.Severity == DiagnosticSeverity.Error).ToList();
            if (errors.Any())
            {
                return new ArithmeticConditionTokenizerResult(null, false, errors.Select(t => t.GetMessage()));
            }

            var visitor = new CSharpArithmeticVisitor(node.Value);
            // The visitor throws InvalidOperationException for binary operators outside + - * / %,
            // e.g. a && b, and that becomes a localized invalid-expression error.
            try
            {
                visitor.Visit();
            }
            catch (System.InvalidOperationException)
            {
                return new ArithmeticConditionTokenizerResult(null, false, new[] { ExceptionMessages.ExpressionTokenizer_InvalidExpression });
            }

            // Preview needs at least one operator token. An expression of just x yields only a
            // Placeholder, so ParseForPreview rejects it while Parse accepts it.
            if (isPreview && !visitor.Tokens.Any(t => t.Type == ArithmeticTokenType.Operator))
            {
                return new ArithmeticConditionTokenizerResult(null, false, new[] { ExceptionMessages.ExpressionTokenizer_InvalidExpression });
            }

            return new ArithmeticConditionTokenizerResult(visitor.Tokens, true, null);
        }
    }
}
