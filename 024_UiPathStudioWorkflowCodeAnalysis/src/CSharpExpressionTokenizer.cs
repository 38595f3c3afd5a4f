using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using UiPath.Activities.Contracts.CodeAnalysis;

namespace UiPath.Studio.Workflow.CodeAnalysis
{
    public sealed class CSharpExpressionTokenizer : IExpressionTokenizer
    {
        /// <summary>
        /// The expression parsed as the value of a declaration, so it parses as an expression.
        /// </summary>
        public static EqualsValueClauseSyntax GetFirstEquality(string expression)
        {
            var tree = CSharpSyntaxTree.ParseText($"var __expression = {expression};", new CSharpParseOptions(kind: SourceCodeKind.Script));
            return tree.GetRoot().DescendantNodes().OfType<EqualsValueClauseSyntax>().First();
        }

        public IReadOnlyList<FlatExpressionToken> GetIdentifierAndLiteralList(string expression, IEnumerable<string> ignoredIdentifiers = null)
        {
            if (string.IsNullOrWhiteSpace(expression))
            {
                return Array.Empty<FlatExpressionToken>();
            }

            var ignored = new HashSet<string>(ignoredIdentifiers ?? Enumerable.Empty<string>(), StringComparer.Ordinal);
            var tokens = new List<FlatExpressionToken>();
            foreach (var token in GetFirstEquality(expression).Value.DescendantTokens())
            {
                var type = token.Kind() switch
                {
                    SyntaxKind.IdentifierToken => TokenType.Identifier,
                    SyntaxKind.StringLiteralToken or SyntaxKind.NumericLiteralToken or SyntaxKind.CharacterLiteralToken
                        or SyntaxKind.TrueKeyword or SyntaxKind.FalseKeyword or SyntaxKind.NullKeyword => TokenType.Literal,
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
                .OfType<InitializerExpressionSyntax>()
                .Where(i => i.IsKind(SyntaxKind.CollectionInitializerExpression))
                .Select(i => i.ToString())
                .ToList();
        }
    }
}
