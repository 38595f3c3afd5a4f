/*
 * Keeps a stack of states with the initial state at the bottom and CurrentState on top. Pushing
 * adds a state and advances it if it implements IHasAdvanceState; replacing swaps only the top
 * state and disposes the old one; reverting pops and disposes every state above the first one of a
 * given type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.App.Utils
{
    public abstract class StateManagerBase<TState> : IStateManager<TState>
    {
        protected StateManagerBase(TState initialState)
        {
            StateStack.Add(initialState);
            CurrentState = initialState;
        }

        public IList<TState> StateStack { get; } = new List<TState>();

        public TState CurrentState { get; private set; }

        public virtual void PushState(TState state)
        {
            PushStateInternal(state);
        }

        public virtual void ReplaceState(TState oldState, TState newState)
        {
            ReplaceStateInternal(oldState, newState);
        }

        /// <summary>
        /// Returns the bottom-most state of type T, or default when none exists.
        /// </summary>
        public T GetState<T>()
        {
            return StateStack.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Reverts to the first state of the required type, disposing every state pushed after it.
        /// </summary>
        /// <typeparam name="T">The type that the current state should have.</typeparam>
        public virtual void RevertToState<T>()
            where T : TState
        {
            // First throws when no state of type T is on the stack; if the initial state matches
            // T, everything above it is popped.
            var lastState = StateStack.OfType<T>().First();
            var index = StateStack.IndexOf(lastState);
            // Walks from the top down, so states are disposed newest first.
            for (var i = StateStack.Count - 1; i > index; i--)
            {
                if (StateStack.Count > i)
                {
                    var state = StateStack.ElementAt(i);
                    StateStack.RemoveAt(i);
                    (state as IDisposable)?.Dispose();
                }
            }
            CurrentState = StateStack.Last();
        }

        private void PushStateInternal(TState state)
        {
            StateStack.Add(state);
            CurrentState = state;

            if (state is IHasAdvanceState hasAdvanceState)
            {
                hasAdvanceState.Advance();
            }
        }

        private void ReplaceStateInternal(TState oldState, TState newState)
        {
            var currentIndex = StateStack.IndexOf(oldState);
            // A state not on the stack gives -1, which fails the last-state check; index 0 is
            // tested first so the initial state can never be removed.
            if (currentIndex == 0)
            {
                throw new InvalidOperationException("Cannot replace initial state");
            }

            if (currentIndex != StateStack.Count - 1)
            {
                throw new InvalidOperationException("Can only replace last state");
            }

            // The old state is removed and disposed before the new one is pushed and advanced.
            StateStack.Remove(oldState);
            (oldState as IDisposable)?.Dispose();
            PushStateInternal(newState);
        }
    }
}
