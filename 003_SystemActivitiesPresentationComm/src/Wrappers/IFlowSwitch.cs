/*
 * Switch node choosing among case nodes and a Default. The non-generic interface exposes cases
 * keyed by object, while IFlowSwitch<T> adds typed keys and an Activity<T> expression.
 */
using System.Collections.Generic;

namespace System.Activities.Presentation.Common.Wrappers
{
    public interface IFlowSwitch: IFlowNode, IDesignWrapper, IHasDisplayName, IHasExpressionNonGeneric
    {
        IFlowNode Default { get; set; }

        IEnumerable<KeyValuePair<object, IFlowNode>> CasesGeneric { get; }
    }

    public interface IFlowSwitch<T> : IFlowSwitch, IHasExpression<T>
    {
        IEnumerable<KeyValuePair<T, IFlowNode>> Cases { get; }
    }
}
