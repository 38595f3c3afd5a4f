/*
 * Helpers for reading flat, depth-annotated expression tokens as constructor calls, plus a check
 * for which condition operators take a right operand. TryGetConstructorExpressionArguments checks
 * the leading identifier, then walks the argument pairs from GetConstructorArgumentsMap.
 * Positional values are mapped to expected arguments by index, and named values by name. Problems
 * are reported through a warning string rather than exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UiPath.Activities.Contracts.CodeAnalysis;
using UiPath.Studio.Workflow.CodeAnalysis.LocalizationResources;

namespace UiPath.Studio.Workflow.CodeAnalysis
{
    public static class TokenizedExpressionHelper
    {
        /// <summary>
        /// Treats the first token as the constructor name only when it is an identifier; an empty
        /// or null sequence, or a non-identifier first token, gives null.
        /// </summary>
        private static string GetConstructorName(IEnumerable<FlatExpressionToken> tokens)
        {
            var firstToken = tokens?.FirstOrDefault();
            if (firstToken?.Type == TokenType.Identifier)
            {
                return firstToken.StringRepresentation;
            }

            return null;
        }

        // Returns an enumertable with items of type { ArgumentName(FlatExpressionToken), ArgumentExpression(FlatExpressionToken) }
        // Where ArgumentName will be null if the argument value is passed positionally
        // Expects all tokens in a flat, but parenthesis aware, enumerable
        // Expects the first token to be the constructor identifier
        private static IEnumerable<(FlatExpressionToken argName, FlatExpressionToken argExpr)> GetConstructorArgumentsMap(FlatExpressionToken[] tokens)
        {
            // Without a leading identifier there is no constructor, so no arguments are produced.
            if (GetConstructorName(tokens) == null)
                yield break;

            // This is expected for arguments separated by commas, or quotes. For nested expressions we can't rely on a simple depth level comparison
            // because a nested token will have an equal depth level
            var minDepthLevel = tokens.Min(t => t == tokens[0] ? int.MaxValue : t.DepthLevel);

            // Starts at 1 to skip the constructor identifier. Tokens at the minimum depth are
            // values; a deeper token directly followed by a minimum-depth token is a name/value
            // pair. For example, depths [0,1,2,1] give minDepth 1: index 1 is positional, then
            // indices 2 and 3 form a named pair. A lone token with only the constructor gives
            // minDepth int.MaxValue and no iterations.
            for (int i = 1; i < tokens.Length; i++)
            {
                if (tokens[i].DepthLevel == minDepthLevel)
                {
                    yield return (null, tokens[i]);
                    continue;
                }

                if (i < (tokens.Length - 1) && tokens[i + 1].DepthLevel == minDepthLevel)
                {
                    // The pre-increment consumes the value token, so it is not yielded again as
                    // positional on the next iteration.
                    yield return (tokens[i], tokens[++i]);
                }
            }
        }

        /// <summary>
        /// expectedArguments pairs a result key (Key) with an argument name (Value). Positional
        /// values take the Key at their index, and named values take the Key whose Value matches. A
        /// mismatched constructor name or a positional value after a named one returns null. A
        /// first token that is not an identifier yields an empty list with no warning.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, FlatExpressionToken>> TryGetConstructorExpressionArguments(
            IEnumerable<FlatExpressionToken> expressionTokens,
            string expectedConstructorName,
            IReadOnlyList<KeyValuePair<string, string>> expectedArguments,
            out string warning)
        {
            warning = null;
            var parsedArgumentExpressions = new List<KeyValuePair<string, FlatExpressionToken>>();
            var tokens = expressionTokens.ToArray();
            var constructorName = GetConstructorName(tokens);
            if (constructorName != null && constructorName != expectedConstructorName)
            {
                warning = string.Format(ExceptionMessages.ExpressionTokenizer_MismatchedConstructorIdentifier, expectedConstructorName, constructorName);
                return null;
            }

            var namedParsingStarted = false;
            var index = 0;
            foreach (var exprArg in GetConstructorArgumentsMap(tokens))
            {
                if (exprArg.argName == null) // this is a positional argument
                {
                    if (namedParsingStarted)
                    {
                        warning = ExceptionMessages.ExpressionTokenizer_OutOfPositionNamedArguments;
                        return null;
                    }

                    // Extra positional values set a warning and stop parsing, but the values
                    // gathered so far are still returned.
                    if (expectedArguments.Count <= index)
                    {
                        warning = ExceptionMessages.ExpressionTokenizer_TooManyArgumentsInConstructor;
                        break;
                    }

                    parsedArgumentExpressions.Add(new KeyValuePair<string, FlatExpressionToken>(expectedArguments[index].Key, exprArg.argExpr));
                }
                else
                {
                    // For example, with expected [("A","a"),("B","b")], "Ctor(x, b:=y)" maps x to
                    // "A" by position and y to "B" by name.
                    if (expectedArguments.Any(arg => exprArg.argName.StringRepresentation == arg.Value)) // this is a named argument
                    {
                        var namedExpectedArgument = expectedArguments.First(arg => exprArg.argName.StringRepresentation == arg.Value);
                        namedParsingStarted = true;
                        parsedArgumentExpressions.Add(new KeyValuePair<string, FlatExpressionToken>(namedExpectedArgument.Key, exprArg.argExpr));
                    }
                    else
                    {
                        // An unknown name is skipped with a warning and parsing continues, so any
                        // later warning replaces this one.
                        namedParsingStarted = true;
                        warning = string.Format(ExceptionMessages.ExpressionTokenizer_UnrecognizedArgument, exprArg.argName.StringRepresentation);
                    }
                }

                // Counts named arguments too, so a later positional overflow check sees every
                // argument consumed so far.
                index++;
            }

            return parsedArgumentExpressions;
        }

        /// <summary>
        /// True only for the nine comparison and string-match operators that need a value to
        /// compare against; unary checks such as IsTrue or IsEmpty return false.
        /// </summary>
        public static bool RightOperandIsRequired(Operator conditionOperator)
        {
            return conditionOperator == Operator.Equals
                || conditionOperator == Operator.NotEquals
                || conditionOperator == Operator.LessThan
                || conditionOperator == Operator.LessThanOrEqual
                || conditionOperator == Operator.GreaterThan
                || conditionOperator == Operator.GreaterThanOrEqual
                || conditionOperator == Operator.Contains
                || conditionOperator == Operator.StartsWith
                || conditionOperator == Operator.EndsWith;
        }
    }
}
