using System.Collections.Generic;

namespace UiPath.Studio.Workflow.CodeAnalysis
{
    /// <summary>
    /// One condition of a condition builder: a left operand, an operator and, for the operators
    /// that take one, a right operand.
    /// </summary>
    public sealed class ConditionModel
    {
        public string Left { get; set; }

        public Operator Operator { get; set; }

        public string Right { get; set; }
    }

    /// <summary>
    /// The conditions of an expression, all joined by the same logical operator (none for one).
    /// </summary>
    public sealed class ConditionCollection : List<ConditionModel>
    {
        public LogicalOperator? Operator { get; set; }
    }
}
