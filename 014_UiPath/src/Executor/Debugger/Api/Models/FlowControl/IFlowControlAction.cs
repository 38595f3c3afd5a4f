/*
 * Declares the identifiers that every flow-control action exposes: an activity id and a reference
 * to one.
 */
namespace UiPath.Executor.Debugger.Api.Models.FlowControl;

public interface IFlowControlAction
{
    string ActivityId { get; }
    string ActivityIdRef { get; }
}
