/*
 * Exposes a settable Activity, which IFlowStep uses as the step's action.
 */
using System;

namespace System.Activities.Presentation.Common.Wrappers
{
    public interface IHasAction
    {
        Activity Action { get; set; }
    }
}
