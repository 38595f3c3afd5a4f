/*
 * Flattens a Roslyn expression into ArithmeticToken values in source order. Identifiers, member
 * accesses and invocations become single Placeholder tokens without descending into them, and
 * literals become Literal tokens. Parentheses and operators get tokens with padding spaces. Binary
 * expressions other than + - * / % throw InvalidOperationException. Tokens accumulate across calls
 * to Visit, so a second call appends the same tokens again.
 */
using System;
using System.Collections.Generic;

using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

using UiPath.Studio.Workflow.CodeAnalysis.Contracts;

namespace UiPath.Studio.Workflow.CodeAnalysis.CSharp
{
    public sealed class CSharpArithmeticVisitor : CSharpSyntaxWalker, ISyntaxVisitor
    {
        private readonly IList<ArithmeticToken> _tokens = new List<ArithmeticToken>();
        private readonly SyntaxNode _node;

        /// <summary>
        /// The cast succeeds because the field is always initialized with a List.
        /// </summary>
        public List<ArithmeticToken> Tokens => (List<ArithmeticToken>) _tokens;

        /// <summary>
        /// Depth Node walks child nodes only, not tokens or trivia; a null node throws
        /// ArgumentNullException.
        /// </summary>
        public CSharpArithmeticVisitor(SyntaxNode node)
            : base(SyntaxWalkerDepth.Node)
        {
            _node = node ?? throw new ArgumentNullException(nameof(node));
        }

        public void Visit()
        {
            base.Visit(_node);
        }

        public override void VisitParenthesizedExpression(ParenthesizedExpressionSyntax node)
        {
            // The spaces let joined values read naturally: (a + b) yields "( ", "a", " + ", "b", "
            // )", which concatenate to ( a + b ).
            _tokens.Add(new ArithmeticToken(node.OpenParenToken.ValueText + @" ", ArithmeticTokenType.Parenthesis));
            base.Visit(node.Expression);
            _tokens.Add(new ArithmeticToken(@" " + node.CloseParenToken.ValueText, ArithmeticTokenType.Parenthesis));
        }

        public override void VisitMemberAccessExpression(MemberAccessExpressionSyntax node)
        {
            // Not calling base stops descent, so row.Item becomes one placeholder rather than
            // separate names.
            _tokens.Add(new ArithmeticToken(node.ToString(), ArithmeticTokenType.Placeholder));
        }

        public override void VisitIdentifierName(IdentifierNameSyntax node)
        {
            _tokens.Add(new ArithmeticToken(node.ToString(), ArithmeticTokenType.Placeholder));
        }

        public override void VisitLiteralExpression(LiteralExpressionSyntax node)
        {
            _tokens.Add(new ArithmeticToken(node.ToString(), ArithmeticTokenType.Literal));
        }

        public override void VisitInvocationExpression(InvocationExpressionSyntax node)
        {
            // Arguments stay inside the placeholder: Math.Abs(x - 1) emits one token and no
            // operator.
            _tokens.Add(new ArithmeticToken(node.ToString(), ArithmeticTokenType.Placeholder));
        }

        public override void VisitPrefixUnaryExpression(PrefixUnaryExpressionSyntax node)
        {
            // The operator is emitted without spaces, then the operand: -x gives "-" as Operator
            // and x as Placeholder.
            _tokens.Add(new ArithmeticToken(node.OperatorToken.ToString(), ArithmeticTokenType.Operator));
            base.Visit(node.Operand);
        }

        // + - * / %
        public override void VisitBinaryExpression(BinaryExpressionSyntax node)
        {
            var op = node.Kind();
            string opString = "";
            // The kind is checked before either side is visited, so an operator such as == throws
            // before this node's operands add any tokens.
            switch (op)
            {
                case SyntaxKind.AddExpression:
                    opString = " + ";
                    break;
                case SyntaxKind.SubtractExpression:
                    opString = " - ";
                    break;
                case SyntaxKind.MultiplyExpression:
                    opString = " * ";
                    break;
                case SyntaxKind.DivideExpression:
                    opString = " / ";
                    break;
                case SyntaxKind.ModuloExpression:
                    opString = " % ";
                    break;
                default:
                    throw new InvalidOperationException();
                }

            // Left, operator, right gives in-order output: a * 2 + b parses as (a * 2) + b and
            // yields a, " * ", 2, " + ", b.
            base.Visit(node.Left);
            _tokens.Add(new ArithmeticToken(opString, ArithmeticTokenType.Operator));
            base.Visit(node.Right);
        }
    }
}
