using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.VisualBasic;
using Microsoft.CodeAnalysis.VisualBasic.Syntax;
using UiPath.Activities.Contracts.CodeAnalysis;

namespace UiPath.Studio.Workflow.CodeAnalysis
{
    public sealed class VisualBasicExpressionTokenizer : IExpressionTokenizer
    {
        /// <summary>
        /// The expression parsed as the value of a declaration, so it parses as an expression.
        /// </summary>
        public static EqualsValueSyntax GetFirstEquality(string expression)
        {
            var tree = VisualBasicSyntaxTree.ParseText($"Dim __expression = {expression}");
            return tree.GetRoot().DescendantNodes().OfType<EqualsValueSyntax>().First();
        }

        public IReadOnlyList<FlatExpressionToken> GetIdentifierAndLiteralList(string expression, IEnumerable<string> ignoredIdentifiers = null)
        {
            if (string.IsNullOrWhiteSpace(expression))
            {
                return Array.Empty<FlatExpressionToken>();
            }

            var ignored = new HashSet<string>(ignoredIdentifiers ?? Enumerable.Empty<string>(), StringComparer.OrdinalIgnoreCase);
            var tokens = new List<FlatExpressionToken>();
            foreach (var token in GetFirstEquality(expression).Value.DescendantTokens())
            {
                var type = token.Kind() switch
                {
                    SyntaxKind.IdentifierToken => TokenType.Identifier,
                    SyntaxKind.StringLiteralToken or SyntaxKind.IntegerLiteralToken or SyntaxKind.FloatingLiteralToken
                        or SyntaxKind.DecimalLiteralToken or SyntaxKind.CharacterLiteralToken or SyntaxKind.DateLiteralToken
                        or SyntaxKind.TrueKeyword or SyntaxKind.FalseKeyword or SyntaxKind.NothingKeyword => TokenType.Literal,
                    _ => TokenType.Unknown
                };
                if (type == TokenType.Unknown || type == TokenType.Identifier && ignored.Contains(token.ValueText))
                {
                    continue;
                }

                tokens.Add(new FlatExpressionToken
                {
                    Type = type,
                    StringRepresentation = type == TokenType.Identifier ? token.ValueText : token.Text,
                    DepthLevel = token.Parent?.AncestorsAndSelf().OfType<ArgumentListSyntax>().Count() ?? 0
                });
            }

            return tokens;
        }

        public IReadOnlyList<string> GetCollectionInitializersList(string expression)
        {
            if (string.IsNullOrWhiteSpace(expression))
            {
                return Array.Empty<string>();
            }

            return GetFirstEquality(expression).Value.DescendantNodesAndSelf()
                .OfType<CollectionInitializerSyntax>()
                .Select(c => c.ToString())
                .ToList();
        }
    }
}
