using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.CodeAnalysis;
using UiPath.Activities.Contracts.CodeAnalysis;

namespace UiPath.Studio.Workflow.CodeAnalysis
{
    /// <summary>
    /// The token loop both languages share: a language gives how an expression parses, which of its
    /// tokens are identifiers or literals, what an argument list is, and how it compares names.
    /// </summary>
    public abstract class ExpressionTokenizerBase : IExpressionTokenizer
    {
        private readonly StringComparer _identifierComparer;

        protected ExpressionTokenizerBase(StringComparer identifierComparer)
        {
            _identifierComparer = identifierComparer;
        }

        /// <summary>The expression's syntax, parsed as the value of a declaration.</summary>
        protected abstract SyntaxNode ParseExpression(string expression);

        /// <summary>Identifier, literal, or unknown for any other token.</summary>
        protected abstract TokenType GetTokenType(SyntaxToken token);

        protected abstract bool IsArgumentList(SyntaxNode node);

        public IReadOnlyList<FlatExpressionToken> GetIdentifierAndLiteralList(string expression, IEnumerable<string> ignoredIdentifiers = null)
        {
            if (string.IsNullOrWhiteSpace(expression))
            {
                return Array.Empty<FlatExpressionToken>();
            }

            var ignored = new HashSet<string>(ignoredIdentifiers ?? Enumerable.Empty<string>(), _identifierComparer);
            var tokens = new List<FlatExpressionToken>();
            foreach (var token in ParseExpression(expression).DescendantTokens())
            {
                var type = GetTokenType(token);
                if (type == TokenType.Unknown || type == TokenType.Identifier && ignored.Contains(token.ValueText))
                {
                    continue;
                }

                tokens.Add(new FlatExpressionToken
                {
                    Type = type,
                    StringRepresentation = type == TokenType.Identifier ? token.ValueText : token.Text,
                    DepthLevel = token.Parent?.AncestorsAndSelf().Count(IsArgumentList) ?? 0
                });
            }

            return tokens;
        }

        public abstract IReadOnlyList<string> GetCollectionInitializersList(string expression);
    }
}
