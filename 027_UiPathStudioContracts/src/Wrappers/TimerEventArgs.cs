/*
 * Event arguments carrying an arbitrary state object fixed at construction.
 */
using System;

namespace UiPath.Studio.Contracts.Wrappers
{
    public sealed class TimerEventArgs : EventArgs
    {
        public TimerEventArgs(object state)
        {
            State = state;
        }

        public object State { get; }
    }
}
