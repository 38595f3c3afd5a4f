/*
 * Merge node with a display name and one settable Next successor; it does not extend IFlowNode.
 */
namespace System.Activities.Presentation.Common.Wrappers
{
    public interface IFlowMerge : IHasDisplayName
    {
        IFlowNode Next { get; set; }
    }
}
