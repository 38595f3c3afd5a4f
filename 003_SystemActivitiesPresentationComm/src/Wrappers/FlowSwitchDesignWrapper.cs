/*
 * Wraps a FlowSwitch<T> for IFlowSwitch<T>, exposing its expression, default link and cases. Case
 * targets are wrapped afresh on each enumeration, and setters write to the switch itself.
 */
using System.Activities.Statements;
using System.Collections.Generic;
using System.Linq;

namespace System.Activities.Presentation.Common.Wrappers;

public sealed class FlowSwitchDesignWrapper<T>(FlowSwitch<T> node) : FlowNodeDesignWrapper<FlowSwitch<T>>(node), IFlowSwitch<T>
{
    public IFlowNode? Default
    {
        get => StandardActivitiesDesignWrapperFactory.Create(_node.Default);
        set => _node.Default = value?.Unwrap<FlowNode>();
    }

    public string? DisplayName
    {
        get => _node.DisplayName;
        set => _node.DisplayName = value;
    }

    /// <summary>
    /// Gives the expression typed only as Activity, for callers that do not know T.
    /// </summary>
    public Activity ExpressionNonGeneric => _node.Expression;

    public Activity<T> Expression
    {
        get => _node.Expression;
        set => _node.Expression = value;
    }

    /// <summary>
    /// Projected lazily from the node's Cases dictionary, so each enumeration reflects its current
    /// content and builds new wrappers. Keys are boxed to object in this variant.
    /// </summary>
    public IEnumerable<KeyValuePair<object, IFlowNode>> CasesGeneric => _node.Cases.Select(p => new KeyValuePair<object, IFlowNode>(p.Key, StandardActivitiesDesignWrapperFactory.Create(p.Value)!));

    public IEnumerable<KeyValuePair<T, IFlowNode>> Cases => _node.Cases.Select(p => new KeyValuePair<T, IFlowNode>(p.Key, StandardActivitiesDesignWrapperFactory.Create(p.Value)!));

    /// <summary>
    /// Case targets come first, in the dictionary's enumeration order, then Default. Null targets
    /// are skipped, and a node reached by several cases is yielded once per case.
    /// </summary>
    public override IEnumerable<IFlowNode> GetSuccesors()
    {
        foreach (var node in _node.Cases.Select(item => item.Value))
        {
            if (node is not null)
            {
                yield return StandardActivitiesDesignWrapperFactory.CreateUnchecked(node);
            }
        }

        if (_node.Default is not null)
        {
            yield return StandardActivitiesDesignWrapperFactory.CreateUnchecked(_node.Default);
        }
    }
}
