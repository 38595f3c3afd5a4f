/*
 * Walks a Visual Basic boolean expression and collects its leaf conditions into one
 * ConditionCollection joined by a single logical operator. And/Or nodes are split into their
 * operands. Comparisons, identifiers, member accesses, literals, invocations and Not expressions
 * each become one model through VisualBasicSyntaxHelpers.GetModel. Any other node kind, or mixing
 * And with Or, throws InvalidOperationException.
 */
using System;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.VisualBasic;
using Microsoft.CodeAnalysis.VisualBasic.Syntax;

namespace UiPath.Studio.Workflow.CodeAnalysis
{
    internal class VisualBasicConditionBuilderVisitor : VisualBasicSyntaxWalker
    {
        /// <summary>
        /// Reached for node kinds with no override below; parentheses are looked through to their
        /// children, and anything else is rejected.
        /// </summary>
        public override void DefaultVisit(SyntaxNode node)
        {
            if (node.IsKind(SyntaxKind.ParenthesizedExpression))
            {
                base.DefaultVisit(node);
                return;
            }
            throw new InvalidOperationException();
        }

        public override void VisitMemberAccessExpression(MemberAccessExpressionSyntax node)
        {
            var model = VisualBasicSyntaxHelpers.GetModel(node);
            Conditions.Add(model);
        }

        public override void VisitIdentifierName(IdentifierNameSyntax node)
        {
            var model = VisualBasicSyntaxHelpers.GetModel(node);
            Conditions.Add(model);
        }

        public override void VisitLiteralExpression(LiteralExpressionSyntax node)
        {
            var model = VisualBasicSyntaxHelpers.GetModel(node);
            Conditions.Add(model);
        }

        public override void VisitInvocationExpression(InvocationExpressionSyntax node)
        {
            var model = VisualBasicSyntaxHelpers.GetModel(node);
            Conditions.Add(model);
        }

        public override void VisitUnaryExpression(UnaryExpressionSyntax node)
        {
            if (node.Kind() == SyntaxKind.NotExpression)
            {
                var model = VisualBasicSyntaxHelpers.GetModel(node);
                Conditions.Add(model);
                return;
            }
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Only And/Or are split. Other binary kinds, including comparisons, become a single
        /// condition model and are not descended into.
        /// </summary>
        public override void VisitBinaryExpression(BinaryExpressionSyntax node)
        {
            var kind = node.Kind();
            if (kind == SyntaxKind.AndExpression || kind == SyntaxKind.OrExpression)
            {
                var logicalOperator = VisualBasicSyntaxHelpers.GetLogicalOperator(kind);

                // The first And/Or seen fixes the operator for the whole collection. For example,
                // "a And (b Or c)" sets And, then reaches the Or inside the parentheses and
                // throws.
                if (!Conditions.Operator.HasValue)
                {
                    Conditions.Operator = logicalOperator;
                }
                else if (Conditions.Operator != logicalOperator)
                {
                    throw new InvalidOperationException();
                }

                // Visiting left before right keeps the conditions in source order.
                Visit(node.Left);
                Visit(node.Right);
            }
            else
            {
                // A comparison such as "x > 1" becomes one model here.
                var model = VisualBasicSyntaxHelpers.GetModel(node);
                Conditions.Add(model);
            }
        }

        /// <summary>
        /// Filled as the walk proceeds; Operator stays null when the expression holds a single
        /// condition.
        /// </summary>
        public ConditionCollection Conditions { get; } = new ConditionCollection();
    }
}
