/*
 * Supplies the C# parts of the shared token loop. An expression is parsed by wrapping it as a
 * script variable initializer. Tokens are classified as identifiers or literals, and argument-list
 * nodes are recognised. The file also lists the collection initializers an expression contains.
 * Identifiers compare ordinally, so case matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using UiPath.Activities.Contracts.CodeAnalysis;

namespace UiPath.Studio.Workflow.CodeAnalysis
{
    public sealed class CSharpExpressionTokenizer : ExpressionTokenizerBase
    {
        public CSharpExpressionTokenizer() : base(StringComparer.Ordinal)
        {
        }

        /// <summary>
        /// The expression parsed as the value of a declaration, so it parses as an expression.
        /// </summary>
        public static EqualsValueClauseSyntax GetFirstEquality(string expression)
        {
            // Script kind lets a top-level var statement parse; for example, "a + 1" becomes "var
            // __expression = a + 1;".
            var tree = CSharpSyntaxTree.ParseText($"var __expression = {expression};", new CSharpParseOptions(kind: SourceCodeKind.Script));
            // DescendantNodes walks in document order, so First() returns the wrapper's clause
            // before any clause nested in the expression.
            return tree.GetRoot().DescendantNodes().OfType<EqualsValueClauseSyntax>().First();
        }

        protected override SyntaxNode ParseExpression(string expression) => GetFirstEquality(expression).Value;

        /// <summary>
        /// true, false and null count as literals alongside strings, numbers and chars; other
        /// keywords and punctuation are Unknown and are dropped by the base loop.
        /// </summary>
        protected override TokenType GetTokenType(SyntaxToken token) => token.Kind() switch
        {
            SyntaxKind.IdentifierToken => TokenType.Identifier,
            SyntaxKind.StringLiteralToken or SyntaxKind.NumericLiteralToken or SyntaxKind.CharacterLiteralToken
                or SyntaxKind.TrueKeyword or SyntaxKind.FalseKeyword or SyntaxKind.NullKeyword => TokenType.Literal,
            _ => TokenType.Unknown
        };

        protected override bool IsArgumentList(SyntaxNode node) => node is ArgumentListSyntax;

        public override IReadOnlyList<string> GetCollectionInitializersList(string expression)
        {
            if (string.IsNullOrWhiteSpace(expression))
            {
                // Blank input returns an empty list without parsing.
                return Array.Empty<string>();
            }

            // Nested initializers are found too; new List<int> { 1, 2 } gives "{ 1, 2 }", while
            // object and array initializers are filtered out.
            return GetFirstEquality(expression).Value.DescendantNodesAndSelf()
                .OfType<InitializerExpressionSyntax>()
                .Where(i => i.IsKind(SyntaxKind.CollectionInitializerExpression))
                .Select(i => i.ToString())
                .ToList();
        }
    }
}
