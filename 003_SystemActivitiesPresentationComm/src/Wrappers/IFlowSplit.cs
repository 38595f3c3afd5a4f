/*
 * Split node exposing read-only branches as flow nodes; like IFlowMerge, it does not extend
 * IFlowNode.
 */
using System.Collections.Generic;

namespace System.Activities.Presentation.Common.Wrappers
{
    public interface IFlowSplit : IHasDisplayName
    {
        IEnumerable<IFlowNode> Branches { get; }
    }
}
