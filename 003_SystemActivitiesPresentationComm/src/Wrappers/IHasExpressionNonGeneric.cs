using System.Activities;

namespace System.Activities.Presentation.Common.Wrappers
{
    /// <summary>
    /// Interface to be implemented both by the activities that have an expression
    /// as one of the properties, which is necessary for read-only context.
    /// </summary>
    public interface IHasExpressionNonGeneric
    {
        Activity ExpressionNonGeneric { get; }
    }

    /// <summary>
    /// Interface to be implemented by all activities that have an expression
    /// as one of their properties (e.g. switch cases or slide dockers implemented
    /// as union).
    /// </summary>
    public interface IHasExpression<T> : IHasExpressionNonGeneric
    {
        Activity<T> Expression { get; set; }
    }
}
