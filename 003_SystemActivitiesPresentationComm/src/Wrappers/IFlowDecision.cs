/*
 * Decision node wrapper with a boolean condition that routes to either the True or the False
 * successor.
 */
namespace System.Activities.Presentation.Common.Wrappers
{
    public interface IFlowDecision : IFlowNode, IDesignWrapper, IHasDisplayName, IHasCondition
    {
        IFlowNode True { get; set; }

        IFlowNode False { get; set; }
    }
}
