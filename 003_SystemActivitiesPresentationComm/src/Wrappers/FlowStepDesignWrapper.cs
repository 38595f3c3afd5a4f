/*
 * Wraps a FlowStep so its action and its single outgoing link can be read and set through
 * IFlowStep, writing straight to the node.
 */
using System.Activities.Statements;
using System.Collections.Generic;

namespace System.Activities.Presentation.Common.Wrappers;

public sealed class FlowStepDesignWrapper(FlowStep node) : FlowNodeDesignWrapper<FlowStep>(node), IFlowStep
{
    public IFlowNode? Next
    {
        get => StandardActivitiesDesignWrapperFactory.Create(_node.Next);
        set => _node.Next = value?.Unwrap<FlowNode>();
    }

    public Activity? Action
    {
        get => _node.Action;
        set => _node.Action = value;
    }

    /// <summary>
    /// Yields at most one successor: the Next node, or nothing when Next is null.
    /// </summary>
    public override IEnumerable<IFlowNode> GetSuccesors()
    {
        if (_node.Next is { } next)
        {
            yield return StandardActivitiesDesignWrapperFactory.CreateUnchecked(next);
        }
    }
}
