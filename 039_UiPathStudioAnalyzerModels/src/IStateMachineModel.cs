/*
 * A state machine as its states and starting state; each state has entry and exit activities and
 * transitions, each naming its target state and condition.
 */
using System.Collections.Generic;

namespace UiPath.Studio.Analyzer.Models;

public interface IStateMachineModel : IActivityModel
{
    IStateModel InitialState { get; }
    IReadOnlyCollection<IStateModel> States { get; }
}

public interface IStateModel : IVariableContainer
{
    IActivityContext Context { get; }
    IActivityModel Entry { get; }
    IActivityModel Exit { get; }
    IReadOnlyCollection<ITransition> Transitions { get; }
}

public interface ITransition
{
    IStateModel To { get; }
    IExpressionModel Condition { get; }
}
