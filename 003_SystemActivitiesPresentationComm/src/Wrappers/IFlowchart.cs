/*
 * Flowchart wrapper exposing its variables, all of its nodes and a settable start node.
 */
using System.Activities;
using System.Collections.Generic;

namespace System.Activities.Presentation.Common.Wrappers
{
    public interface IFlowchart : IDesignWrapper, IHasVariables
    {
        IFlowNode StartNode { get; set; }

        IEnumerable<IFlowNode> Nodes { get; }
    }
}
