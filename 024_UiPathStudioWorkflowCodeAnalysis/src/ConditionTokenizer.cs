/*
 * Declares the condition-builder contracts. These are a tokenizer that parses text into a
 * ConditionCollection and builds expression text back from operands and operators, a
 * numeric-expression validator, and the logical and comparison operator enums. Each enum field
 * carries a localized description drawn from the strings resources. The six fields also marked
 * LeftOnlyOperator are exactly those for which IsLeftOnly returns true.
 */
using System.Collections.Generic;
using UiPath.Shared;
using UiPath.Studio.Workflow.CodeAnalysis.CodeAnalysis;
using UiPath.Studio.Workflow.CodeAnalysis.LocalizationResources;
using UiPath.Studio.Contracts.BaseClasses;

namespace UiPath.Studio.Workflow.CodeAnalysis
{
    public interface IConditionTokenizer
    {
        ConditionCollection Parse(string expression);

        string GetExpression(string left, string right, Operator conditionOperator);

        string GetExpression(LogicalOperator? logicalOperator);
    }
    public interface IExpressionValidator
    {
        /// <summary>
        /// Errors come back through the out parameter; ignoreType has no default here, unlike
        /// IExpressionService.Validate.
        /// </summary>
        bool ValidateNumericExpression(string expression,object editingContext, out IEnumerable<string> errors, bool ignoreType);
    }
    /// <summary>
    /// Values are implicit, And is 0 and Or is 1, so reordering the fields changes any stored
    /// numeric value.
    /// </summary>
    public enum LogicalOperator
    {
        [LocalizedDescription(nameof(strings.ConditionBuilderAnd), typeof(strings))]
        And,

        [LocalizedDescription(nameof(strings.ConditionBuilderOr), typeof(strings))]
        Or
    }

    /// <summary>
    /// Implicit values follow declaration order, from GreaterThan as 0 through IsNotNumeric as 14,
    /// so inserting or moving a field shifts every value after it.
    /// </summary>
    public enum Operator
    {
        [LocalizedDescription(nameof(strings.ConditionBuilderGreaterThan), typeof(strings))]
        GreaterThan,

        [LocalizedDescription(nameof(strings.ConditionBuilderGreaterThanOrEqual), typeof(strings))]
        GreaterThanOrEqual,

        [LocalizedDescription(nameof(strings.ConditionBuilderLessThan), typeof(strings))]
        LessThan,

        [LocalizedDescription(nameof(strings.ConditionBuilderLessThanOrEqual), typeof(strings))]
        LessThanOrEqual,

        [LocalizedDescription(nameof(strings.ConditionBuilderEquals), typeof(strings))]
        Equals,

        [LocalizedDescription(nameof(strings.ConditionBuilderNotEquals), typeof(strings))]
        NotEquals,

        [LocalizedDescription(nameof(strings.ConditionBuilderIsEmpty), typeof(strings))]
        [LeftOnlyOperator]
        IsEmpty,

        [LocalizedDescription(nameof(strings.ConditionBuilderIsNotEmpty), typeof(strings))]
        [LeftOnlyOperator]
        IsNotEmpty,

        [LocalizedDescription(nameof(strings.ConditionBuilderIsTrue), typeof(strings))]
        [LeftOnlyOperator]
        IsTrue,

        [LocalizedDescription(nameof(strings.ConditionBuilderIsFalse), typeof(strings))]
        [LeftOnlyOperator]
        IsFalse,

        [LocalizedDescription(nameof(strings.ConditionBuilderStartsWith), typeof(strings))]
        StartsWith,

        [LocalizedDescription(nameof(strings.ConditionBuilderEndsWith), typeof(strings))]
        EndsWith,

        [LocalizedDescription(nameof(strings.ConditionBuilderContains), typeof(strings))]
        Contains,

        [LocalizedDescription(nameof(strings.ConditionBuilderIsNumeric), typeof(strings))]
        [LeftOnlyOperator]
        IsNumeric,

        [LocalizedDescription(nameof(strings.ConditionBuilderIsNotNumeric), typeof(strings))]
        [LeftOnlyOperator]
        IsNotNumeric
    }
}
