/*
 * Base for wrappers of concrete FlowNode types. Each subclass lists, through GetSuccesors, the
 * nodes its outgoing links reach.
 */
using System.Activities.Presentation.Common.Wrappers.Base;
using System.Collections.Generic;

namespace System.Activities.Presentation.Common.Wrappers;

public abstract class FlowNodeDesignWrapper<T>(T node) : FlowNodeDesignWrapperBase<T>(node), IFlowNode where T : Statements.FlowNode
{
    public abstract IEnumerable<IFlowNode> GetSuccesors();
}
