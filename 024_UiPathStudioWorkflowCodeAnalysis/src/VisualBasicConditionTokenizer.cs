/*
 * Converts between Visual Basic condition text and structured conditions. Parse extracts the
 * expression with VisualBasicExpressionTokenizer.GetFirstEquality and walks it with
 * VisualBasicConditionBuilderVisitor to collect its conditions. The GetExpression overloads go the
 * other way, rendering one left/operator/right condition or a logical operator keyword as Visual
 * Basic text.
 */
using System;
using Microsoft.CodeAnalysis.VisualBasic;
using Microsoft.CodeAnalysis.VisualBasic.Syntax;

namespace UiPath.Studio.Workflow.CodeAnalysis
{
    public sealed class VisualBasicConditionTokenizer : IConditionTokenizer
    {
        public ConditionCollection Parse(string expression)
        {
            // The walker below throws InvalidOperationException for unsupported syntax, so Parse
            // does too.
            var expr = VisualBasicExpressionTokenizer.GetFirstEquality(expression);

            var visitor = new VisualBasicConditionBuilderVisitor();
            visitor.Visit(expr.Value);

            return visitor.Conditions;
        }

        public string GetExpression(string left, string right, Operator conditionOperator)
        {
            // A missing left side, or a missing right side for an operator that needs one, returns
            // null instead of partial text.
            if (string.IsNullOrEmpty(left))
                return null;

            if (TokenizedExpressionHelper.RightOperandIsRequired(conditionOperator) && string.IsNullOrEmpty(right))
                return null;

            switch (conditionOperator)
            {
                case Operator.GreaterThan: return left + " > " + right;
                case Operator.GreaterThanOrEqual: return left + " >= " + right;
                case Operator.LessThan: return left + " < " + right;
                case Operator.LessThanOrEqual: return left + " <= " + right;
                case Operator.Equals: return left + " = " + right;
                case Operator.NotEquals: return left + " <> " + right;
                // Gives "false = false" when left is the literal "false"; otherwise "x" gives "x =
                // true".
                case Operator.IsTrue:
                    if (left == bool.FalseString.ToLower())
                        return left + " = " + bool.FalseString.ToLower();
                    else
                        return left + " = " + bool.TrueString.ToLower(); ;
                case Operator.IsFalse: return left + " = " + bool.FalseString.ToLower();
                // Renders as a comparison against true or false, so Parse later sees a binary
                // expression that becomes one condition.
                case Operator.IsEmpty: return "string.IsNullOrEmpty(" + left + ") = true";
                case Operator.IsNotEmpty: return "string.IsNullOrEmpty(" + left + ") = false";
                case Operator.Contains: return left + ".Contains(" + right + ")";
                case Operator.StartsWith: return left + ".StartsWith(" + right + ")";
                case Operator.EndsWith: return left + ".EndsWith(" + right + ")";
                // Relies on an IsNumeric method being callable on the left value.
                case Operator.IsNumeric: return left + ".IsNumeric() = true";
                case Operator.IsNotNumeric: return left + ".IsNumeric() = false";
                // Reached by Operator values not listed above.
                default: throw new ArgumentException("Invalid value for conditionOperator");
            }
        }

        public string GetExpression(LogicalOperator? logicalOperator)
        {
            if (logicalOperator.HasValue)
            {
                switch (logicalOperator.Value)
                {
                    case LogicalOperator.Or: return "OR";
                    case LogicalOperator.And: return "AND";
                }
            }
            // A null value, or a value other than Or or And, reaches this throw.
            throw new ArgumentException("Invalid value for logicalOperator");
        }
    }
}
