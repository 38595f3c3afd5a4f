/*
 * Exposes a FlowDecision through IFlowDecision. Every getter and setter reads or writes the
 * wrapped node's own fields, so changes land directly on the decision.
 */
using System.Activities.Presentation.Common.Wrappers.Base;
using System.Activities.Statements;
using System.Collections.Generic;

namespace System.Activities.Presentation.Common.Wrappers;

public sealed class FlowDecisionDesignWrapper(FlowDecision node) : FlowNodeDesignWrapper<FlowDecision>(node), IFlowDecision
{
    public IFlowNode? True
    {
        // Each read builds a new wrapper around the branch node, or gives null when the branch is
        // unset. Compare results with Equals, not by reference.
        get => StandardActivitiesDesignWrapperFactory.Create(_node.True);
        // For wrappers built by this factory, Unwrap gives the inner FlowNode. Assigning null
        // clears the branch.
        set => _node.True = value?.Unwrap<FlowNode>();
    }

    public IFlowNode? False
    {
        get => StandardActivitiesDesignWrapperFactory.Create(_node.False);
        set => _node.False = value?.Unwrap<FlowNode>();
    }

    public string? DisplayName
    {
        get => _node.DisplayName;
        set => _node.DisplayName = value;
    }

    public Activity<bool> Condition
    {
        get => _node.Condition;
        set => _node.Condition = value;
    }

    /// <summary>
    /// Yields the True branch before the False branch and skips unset ones. A decision with only
    /// False set yields one item.
    /// </summary>
    public override IEnumerable<IFlowNode> GetSuccesors()
    {
        if (_node.True is { } @true)
        {
            yield return StandardActivitiesDesignWrapperFactory.CreateUnchecked(@true);
        }

        if (_node.False is { } @false)
        {
            yield return StandardActivitiesDesignWrapperFactory.CreateUnchecked(@false);
        }
    }
}
