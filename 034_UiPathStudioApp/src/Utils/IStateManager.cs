/*
 * Describes a stack of states: push a state, replace one state with another, revert to a state of
 * subtype T, and read the current state.
 */
using System.Collections.Generic;

namespace UiPath.Studio.App.Utils;

internal interface IStateManager<TState>
{
    void PushState(TState state);

    void ReplaceState(TState oldState, TState newState);

    void RevertToState<T>() where T : TState;

    TState CurrentState { get; }

    IList<TState> StateStack { get; }
}
