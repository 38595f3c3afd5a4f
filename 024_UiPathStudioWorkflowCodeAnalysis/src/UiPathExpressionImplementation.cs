/*
 * Stores an expression's token list and raw text as the concrete UiPathExpression; the tokens are
 * copied into a private list at construction.
 */
using System.Collections.Generic;
using System.Linq;
using UiPath.Activities.Contracts.CodeAnalysis;

namespace UiPath.Studio.Workflow.CodeAnalysis
{
    public sealed class UiPathExpressionImplementation : UiPathExpression
    {
        /// <summary>
        /// Empty tokens and an empty raw string; ExpressionType stays unset by both constructors.
        /// </summary>
        public UiPathExpressionImplementation() : this(Enumerable.Empty<FlatExpressionToken>(), string.Empty) { }

        private readonly List<FlatExpressionToken> _tokens = new List<FlatExpressionToken>();
        public UiPathExpressionImplementation(IEnumerable<FlatExpressionToken> tokens, string rawExpression)
        {
            this.RawExpression = rawExpression;
            _tokens.AddRange(tokens);
            this.RawExpression = rawExpression;
        }

        /// <summary>
        /// Returns the internal list itself rather than a copy.
        /// </summary>
        public override IEnumerable<FlatExpressionToken> GetTokens()
        {
            return _tokens;
        }

        public override string RawExpression { get; set; }
        public override string ExpressionType { get; set; }
    }
}
