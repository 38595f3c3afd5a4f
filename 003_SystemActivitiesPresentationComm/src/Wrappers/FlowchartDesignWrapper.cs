/*
 * Wraps a Flowchart as IFlowchart, giving its nodes and start node as design wrappers and writing
 * a new start node back to the flowchart.
 */
using System.Activities.Presentation.Common.Wrappers.Base;
using System.Activities.Statements;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace System.Activities.Presentation.Common.Wrappers;

public sealed class FlowchartDesignWrapper : IFlowchart
{
    private readonly Flowchart _flowchart;

    public FlowchartDesignWrapper(Flowchart flowchart)
    {
        _flowchart = flowchart;
    }

    /// <summary>
    /// Each node is wrapped anew on every enumeration. A null entry gives null from Create and is
    /// dropped by OfType, and a null Nodes collection gives an empty sequence.
    /// </summary>
    public IEnumerable<IFlowNode> Nodes => _flowchart.Nodes?.Select(StandardActivitiesDesignWrapperFactory.Create)
        .OfType<IFlowNode>()
        ?? [];

    public IFlowNode? StartNode
    {
        get => StandardActivitiesDesignWrapperFactory.Create(_flowchart.StartNode);
        set => _flowchart.StartNode = value?.Unwrap<FlowNode>();
    }

    public Collection<Variable> Variables => _flowchart.Variables;

    /// <summary>
    /// Two wrappers are equal when their flowcharts are equal by default equality, the same rule
    /// the node wrappers use.
    /// </summary>
    public override bool Equals(object? obj) =>
        obj is FlowchartDesignWrapper other && EqualityComparer<Flowchart>.Default.Equals(_flowchart, other._flowchart);

    public override int GetHashCode() => HashCode.Combine(_flowchart);

    public T? Unwrap<T>() where T : class => _flowchart as T;
}
