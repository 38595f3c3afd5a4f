/*
 * Maps a parsed Visual Basic condition to a ConditionModel of left text, operator and right text.
 * GetModel dispatches on the node: comparisons go to the binary overload, and Not becomes IsFalse.
 * A one-argument Contains, StartsWith or EndsWith call becomes that operator, and any other
 * expression becomes IsTrue. GetLogicalOperator names the And or Or that joins two such
 * conditions.
 */
using System;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.VisualBasic;
using Microsoft.CodeAnalysis.VisualBasic.Syntax;

namespace UiPath.Studio.Workflow.CodeAnalysis
{
    /// <summary>
    /// Reads Visual Basic conditions back into the models the condition tokenizer writes them from
    /// (VisualBasicConditionTokenizer.GetExpression); a condition it does not write throws
    /// InvalidOperationException.
    /// </summary>
    internal static class VisualBasicSyntaxHelpers
    {
        /// <summary>
        /// Only And and Or map; AndAlso, OrElse and every other kind throw.
        /// </summary>
        public static LogicalOperator GetLogicalOperator(SyntaxKind kind) => kind switch
        {
            SyntaxKind.AndExpression => LogicalOperator.And,
            SyntaxKind.OrExpression => LogicalOperator.Or,
            _ => throw new InvalidOperationException()
        };

        public static ConditionModel GetModel(SyntaxNode node)
        {
            switch (node)
            {
                case BinaryExpressionSyntax binary:
                    return GetModel(binary);
                // Only Not maps to IsFalse; another unary expression such as -x falls through to
                // IsTrue with its whole text as the left side.
                case UnaryExpressionSyntax unary when unary.IsKind(SyntaxKind.NotExpression):
                    return new ConditionModel { Left = unary.Operand.ToString(), Operator = Operator.IsFalse };
                // The cast below holds because GetStringMethodOperator returns an operator only
                // for a member access with exactly one argument. For name.Contains("a") the left
                // is "name" and the right is "a" with its quotes.
                case InvocationExpressionSyntax invocation when GetStringMethodOperator(invocation) is { } stringOperator:
                    return new ConditionModel
                    {
                        Left = ((MemberAccessExpressionSyntax)invocation.Expression).Expression.ToString(),
                        Operator = stringOperator,
                        Right = invocation.ArgumentList.Arguments[0].ToString()
                    };
                // Any other expression, such as a bare variable or a call, is read as a test that
                // it is true.
                case ExpressionSyntax expression:
                    return new ConditionModel { Left = expression.ToString(), Operator = Operator.IsTrue };
                default:
                    throw new InvalidOperationException();
            }
        }

        private static ConditionModel GetModel(BinaryExpressionSyntax node)
        {
            // Kinds other than the six comparisons throw, and GetModel sends every binary
            // expression here, so an And or an arithmetic expression passed to GetModel throws.
            var comparison = node.Kind() switch
            {
                SyntaxKind.GreaterThanExpression => Operator.GreaterThan,
                SyntaxKind.GreaterThanOrEqualExpression => Operator.GreaterThanOrEqual,
                SyntaxKind.LessThanExpression => Operator.LessThan,
                SyntaxKind.LessThanOrEqualExpression => Operator.LessThanOrEqual,
                SyntaxKind.EqualsExpression => Operator.Equals,
                SyntaxKind.NotEqualsExpression => Operator.NotEquals,
                _ => throw new InvalidOperationException()
            };

            // An equality with a literal True or False on the right encodes a one-sided test. Only
            // Equals is checked, so "x <> True" stays a NotEquals comparison.
            if (comparison == Operator.Equals && node.Right is LiteralExpressionSyntax literal
                && (literal.IsKind(SyntaxKind.TrueLiteralExpression) || literal.IsKind(SyntaxKind.FalseLiteralExpression)))
            {
                var isTrue = literal.IsKind(SyntaxKind.TrueLiteralExpression);
                if (node.Left is InvocationExpressionSyntax invocation && invocation.Expression is MemberAccessExpressionSyntax member)
                {
                    var name = member.Name.Identifier.ValueText;
                    // String.IsNullOrEmpty(x) = True reads as IsEmpty on x, and = False as
                    // IsNotEmpty. The method and class names are matched without case, so String
                    // and string both match.
                    if (string.Equals(name, "IsNullOrEmpty", StringComparison.OrdinalIgnoreCase)
                        && string.Equals(member.Expression.ToString(), "string", StringComparison.OrdinalIgnoreCase)
                        && invocation.ArgumentList?.Arguments.Count == 1)
                    {
                        return new ConditionModel { Left = invocation.ArgumentList.Arguments[0].ToString(), Operator = isTrue ? Operator.IsEmpty : Operator.IsNotEmpty };
                    }
                    // x.IsNumeric() = True reads as IsNumeric on x. A call that has arguments
                    // falls through to the plain IsTrue or IsFalse form.
                    if (string.Equals(name, "IsNumeric", StringComparison.OrdinalIgnoreCase)
                        && (invocation.ArgumentList == null || invocation.ArgumentList.Arguments.Count == 0))
                    {
                        return new ConditionModel { Left = member.Expression.ToString(), Operator = isTrue ? Operator.IsNumeric : Operator.IsNotNumeric };
                    }
                }
                // Any other left side takes the plain form: "flag = False" becomes IsFalse on
                // "flag".
                return new ConditionModel { Left = node.Left.ToString(), Operator = isTrue ? Operator.IsTrue : Operator.IsFalse };
            }

            // Both sides keep their text as written, so "count >= 10" gives left "count" and right
            // "10".
            return new ConditionModel { Left = node.Left.ToString(), Operator = comparison, Right = node.Right.ToString() };
        }

        private static Operator? GetStringMethodOperator(InvocationExpressionSyntax invocation)
        {
            // Method names below are matched with case, unlike the ones above, so x.contains("a")
            // stays a plain IsTrue expression.
            if (invocation.Expression is not MemberAccessExpressionSyntax member || invocation.ArgumentList?.Arguments.Count != 1)
            {
                return null;
            }

            return member.Name.Identifier.ValueText switch
            {
                "Contains" => Operator.Contains,
                "StartsWith" => Operator.StartsWith,
                "EndsWith" => Operator.EndsWith,
                _ => null
            };
        }
    }
}
