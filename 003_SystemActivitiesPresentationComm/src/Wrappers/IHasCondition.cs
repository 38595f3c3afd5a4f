/*
 * Exposes a settable boolean activity condition, which IFlowDecision uses for its branching.
 */
using System.Activities;

namespace System.Activities.Presentation.Common.Wrappers
{
    public interface IHasCondition
    {
        Activity<bool> Condition { get; set; }
    }
}
