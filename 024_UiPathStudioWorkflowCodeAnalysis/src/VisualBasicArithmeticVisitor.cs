/*
 * Flattens a Visual Basic arithmetic expression into an ordered list of display tokens by walking
 * its syntax tree. Operands such as identifiers, member accesses and invocations become single
 * placeholder tokens, literals become literal tokens, and binary operators are emitted between
 * their operands in source order. Parentheses are kept as separate tokens. Unsupported binary
 * operators and collection initializers throw InvalidOperationException. Call Visit() once and
 * then read Tokens; a second call appends to the same list.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.VisualBasic;
using Microsoft.CodeAnalysis.VisualBasic.Syntax;
using System;
using System.Collections.Generic;
using UiPath.Studio.Workflow.CodeAnalysis.Contracts;

namespace UiPath.Studio.Workflow.CodeAnalysis
{
    public sealed class VisualBasicArithmeticVisitor : VisualBasicSyntaxWalker, ISyntaxVisitor
    {
        private readonly SyntaxNode _node;
        /// <summary>
        /// Token texts include their own spacing, so joining them in order rebuilds readable text.
        /// For example, "(a + 2) * b.C" yields "( ", "a", " + ", "2", " )", " * ", "b.C".
        /// </summary>
        public List<ArithmeticToken> Tokens { get; } = new List<ArithmeticToken>();

        /// <summary>
        /// Node depth means tokens and trivia are not walked, so only the overrides below produce
        /// output.
        /// </summary>
        public VisualBasicArithmeticVisitor(SyntaxNode node) : base(SyntaxWalkerDepth.Node)
        {
            _node = node ?? throw new ArgumentNullException(nameof(node));
        }

        public void Visit()
        {
            Visit(_node);
        }

        public override void VisitParenthesizedExpression(ParenthesizedExpressionSyntax node)
        {
            Tokens.Add(new ArithmeticToken(node.OpenParenToken.ValueText + " ", ArithmeticTokenType.Parenthesis));
            Visit(node.Expression);
            Tokens.Add(new ArithmeticToken(" " + node.CloseParenToken.ValueText, ArithmeticTokenType.Parenthesis));
        }

        /// <summary>
        /// The whole member access becomes one placeholder; its parts are not visited, so "b.C" is
        /// not split into identifiers.
        /// </summary>
        public override void VisitMemberAccessExpression(MemberAccessExpressionSyntax node)
        {
            Tokens.Add(new ArithmeticToken(node.ToString(), ArithmeticTokenType.Placeholder));
        }

        /// <summary>
        /// Collection initializers are rejected outright, so the expression cannot be represented
        /// as arithmetic.
        /// </summary>
        public override void VisitCollectionInitializer(CollectionInitializerSyntax node)
        {
            throw new InvalidOperationException();
        }

        public override void VisitIdentifierName(IdentifierNameSyntax node)
        {
            Tokens.Add(new ArithmeticToken(node.ToString(), ArithmeticTokenType.Placeholder));
        }

        public override void VisitLiteralExpression(LiteralExpressionSyntax node)
        {
            Tokens.Add(new ArithmeticToken(node.ToString(), ArithmeticTokenType.Literal));
        }

        /// <summary>
        /// The whole call, including its arguments, is one placeholder; arithmetic inside the
        /// arguments is not tokenized.
        /// </summary>
        public override void VisitInvocationExpression(InvocationExpressionSyntax node)
        {
            Tokens.Add(new ArithmeticToken(node.ToString(), ArithmeticTokenType.Placeholder));
        }

        public override void VisitUnaryExpression(UnaryExpressionSyntax node)
        {
            // The operator token is added before its operand, which keeps prefix order, for
            // example "-" then "x".
            Tokens.Add(new ArithmeticToken(node.OperatorToken.ToString(), ArithmeticTokenType.Operator));
            Visit(node.Operand);
        }

        public override void VisitBinaryExpression(BinaryExpressionSyntax node)
        {
            var op = node.Kind();
            var operatorText = "";
            switch (op)
            {
                case SyntaxKind.AddExpression: operatorText = " + "; break;
                case SyntaxKind.SubtractExpression: operatorText = " - "; break;
                case SyntaxKind.MultiplyExpression: operatorText = " * "; break;
                case SyntaxKind.DivideExpression: operatorText = " / "; break;
                case SyntaxKind.IntegerDivideExpression: operatorText = " \\ "; break;
                case SyntaxKind.ModuloExpression: operatorText = " MOD "; break;
                case SyntaxKind.ExponentiateExpression: operatorText = " ^ "; break;
                // Any binary operator other than the seven arithmetic ones, such as a comparison,
                // aborts the walk before either operand is visited.
                default: throw new InvalidOperationException();
            }
            // Left operand, operator, then right operand gives source order for nested trees.
            Visit(node.Left);

            Tokens.Add(new ArithmeticToken(operatorText, ArithmeticTokenType.Operator));

            Visit(node.Right);
        }
    }
}
