using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.Analyzer.Models;

namespace UiPath.Studio.Analyzer.Inspection;

public sealed class FlowchartModel : ActivityModel, IFlowchartModel
{
    public IFlowNodeModel StartNode { get; set; }
    public IReadOnlyCollection<IFlowNodeModel> Nodes { get; set; } = [];

    /// <summary>
    /// The display names the flowchart holds: a step is shown as its activity, a decision or a
    /// switch under its own name.
    /// </summary>
    public override IEnumerable<IWorkflowElement> GetChildren() => Nodes.Select(n => (IWorkflowElement)n.ChildActivity ?? n);

    /// <summary>Its arguments and the expressions of its decisions and switches.</summary>
    public override IEnumerable<IWorkflowElement> GetExpressions() => base.GetExpressions().Concat(Nodes.Select(n => n.Expression).Where(e => e != null));
}

/// <summary>A step, decision or switch of a flowchart; a step is named after its activity.</summary>
public sealed class FlowNodeModel : WorkflowElementModel, IFlowNodeModel
{
    public IActivityModel ChildActivity { get; set; }
    public IExpressionModel Expression { get; set; }
    public IReadOnlyCollection<IFlowConnectionModel> OutConnections { get; set; } = [];
}

public sealed class FlowConnectionModel : IFlowConnectionModel
{
    public IFlowNodeModel Node { get; set; }
}
