/*
 * Step node wrapping one action activity and linking to a single settable Next node.
 */
namespace System.Activities.Presentation.Common.Wrappers
{
    public interface IFlowStep: IFlowNode, IDesignWrapper, IHasAction
    {
        IFlowNode Next { get; set; }
    }
}
