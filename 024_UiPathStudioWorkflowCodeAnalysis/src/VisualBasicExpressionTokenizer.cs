/*
 * Supplies the Visual Basic side of the shared expression tokenizer: identifiers compare without
 * case, and an expression is parsed by wrapping it in a declaration. Tokens are sorted into
 * identifiers, literals and the rest, and argument lists are recognized by their syntax type.
 * Collection initializers can also be pulled out of an expression as text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.VisualBasic;
using Microsoft.CodeAnalysis.VisualBasic.Syntax;
using UiPath.Activities.Contracts.CodeAnalysis;

namespace UiPath.Studio.Workflow.CodeAnalysis
{
    public sealed class VisualBasicExpressionTokenizer : ExpressionTokenizerBase
    {
        public VisualBasicExpressionTokenizer() : base(StringComparer.OrdinalIgnoreCase)
        {
        }

        /// <summary>
        /// The expression parsed as the value of a declaration, so it parses as an expression.
        /// </summary>
        public static EqualsValueSyntax GetFirstEquality(string expression)
        {
            // Wrapped as the value of a Dim so the parser reads the text as an expression; "{1,
            // 2}" becomes "Dim __expression = {1, 2}", whose value is the initializer.
            var tree = VisualBasicSyntaxTree.ParseText($"Dim __expression = {expression}");
            return tree.GetRoot().DescendantNodes().OfType<EqualsValueSyntax>().First();
        }

        protected override SyntaxNode ParseExpression(string expression) => GetFirstEquality(expression).Value;

        /// <summary>
        /// True, False and Nothing are keyword tokens in the tree, so they are listed beside the
        /// literal tokens to count as literals.
        /// </summary>
        protected override TokenType GetTokenType(SyntaxToken token) => token.Kind() switch
        {
            SyntaxKind.IdentifierToken => TokenType.Identifier,
            SyntaxKind.StringLiteralToken or SyntaxKind.IntegerLiteralToken or SyntaxKind.FloatingLiteralToken
                or SyntaxKind.DecimalLiteralToken or SyntaxKind.CharacterLiteralToken or SyntaxKind.DateLiteralToken
                or SyntaxKind.TrueKeyword or SyntaxKind.FalseKeyword or SyntaxKind.NothingKeyword => TokenType.Literal,
            _ => TokenType.Unknown
        };

        protected override bool IsArgumentList(SyntaxNode node) => node is ArgumentListSyntax;

        public override IReadOnlyList<string> GetCollectionInitializersList(string expression)
        {
            if (string.IsNullOrWhiteSpace(expression))
            {
                return Array.Empty<string>();
            }

            // Self is included so an expression that is one initializer is returned as well.
            // Nested initializers come back one by one, outer before inner, so "{{1}, {2}}" gives
            // three strings.
            return GetFirstEquality(expression).Value.DescendantNodesAndSelf()
                .OfType<CollectionInitializerSyntax>()
                .Select(c => c.ToString())
                .ToList();
        }
    }
}
