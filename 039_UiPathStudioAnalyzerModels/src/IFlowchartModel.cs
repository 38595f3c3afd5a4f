using System.Collections.Generic;

namespace UiPath.Studio.Analyzer.Models;

public interface IFlowchartModel : IActivityModel
{
    IFlowNodeModel StartNode { get; }
    IReadOnlyCollection<IFlowNodeModel> Nodes { get; }
}

/// <summary>
/// A node of a flowchart: a step with its activity, or a decision or switch with its expression;
/// its out connections are the nodes it leads to.
/// </summary>
public interface IFlowNodeModel : IWorkflowElement
{
    IActivityModel ChildActivity { get; }
    IExpressionModel Expression { get; }
    IReadOnlyCollection<IFlowConnectionModel> OutConnections { get; }
}

/// <summary>
/// A connection from a flowchart node to the node it leads to.
/// </summary>
public interface IFlowConnectionModel
{
    IFlowNodeModel Node { get; }
}
