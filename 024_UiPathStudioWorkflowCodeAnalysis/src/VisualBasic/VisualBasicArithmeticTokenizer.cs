/*
 * Checks a Visual Basic condition for syntax errors and breaks it into arithmetic tokens. Parse
 * and ParseForPreview share one path: find the first equality in the expression, reject it if its
 * syntax tree carries errors, then walk its value with a visitor that collects tokens. Preview
 * mode also fails when the tokens contain no operator.
 */
using Microsoft.CodeAnalysis;
using System;
using System.Linq;
using UiPath.Studio.Workflow.CodeAnalysis.Contracts;
using UiPath.Studio.Workflow.CodeAnalysis.LocalizationResources;

namespace UiPath.Studio.Workflow.CodeAnalysis.VisualBasic
{
    public sealed class VisualBasicArithmeticTokenizer : IArithmeticTokenizer
    {
        public ArithmeticConditionTokenizerResult Parse(string expression)
        {
            return ParseInternal(expression);
        }

        public ArithmeticConditionTokenizerResult ParseForPreview(string expression)
        {
            return ParseInternal(expression, isPreview: true);
        }

        private static ArithmeticConditionTokenizerResult ParseInternal(string expression, bool isPreview = false)
        {
            // Null or empty input counts as success, with no tokens and no messages.
            if (string.IsNullOrEmpty(expression))
            {
                return new ArithmeticConditionTokenizerResult(null, success: true, null);
            }

            var equalsValue = VisualBasicExpressionTokenizer.GetFirstEquality(expression);

            // Only error-severity diagnostics fail the parse; warnings are ignored, and every
            // error message is returned.
            var errorDiagnostics =
                equalsValue.SyntaxTree.GetRoot()
                .GetDiagnostics()
                .Where(t => t.Severity == DiagnosticSeverity.Error)
                .ToList();

            if (errorDiagnostics.Any())
            {
                return new ArithmeticConditionTokenizerResult(null, success: false, errorDiagnostics.Select(t => t.GetMessage()));
            }

            var visitor = new VisualBasicArithmeticVisitor(equalsValue.Value);

            // An InvalidOperationException from the visitor becomes a failure carrying the generic
            // invalid-expression message.
            try
            {
                visitor.Visit();
            }
            catch (InvalidOperationException)
            {
                return new ArithmeticConditionTokenizerResult(null, success: false, new[] { ExceptionMessages.ExpressionTokenizer_InvalidExpression });
            }

            if (isPreview)
            {
                // A preview needs at least one operator token; e.g. a lone literal or name fails
                // here but succeeds through Parse.
                var hasOperators = visitor.Tokens.Any(t => t.Type == (ArithmeticTokenType.Operator));

                if (hasOperators)
                    return new ArithmeticConditionTokenizerResult(visitor.Tokens, success: true, null);

                return new ArithmeticConditionTokenizerResult(null, success: false, new[] { ExceptionMessages.ExpressionTokenizer_InvalidExpression });
            }

            return new ArithmeticConditionTokenizerResult(visitor.Tokens, success: true, null);
        }
    }
}
