/*
 * Base for wrapped flowchart nodes, each of which can enumerate the nodes that follow it.
 */
using System.Collections.Generic;

namespace System.Activities.Presentation.Common.Wrappers
{
    public interface IFlowNode : IDesignWrapper
    {
        IEnumerable<IFlowNode> GetSuccesors();
    }
}
