/*
 * Event data whose CloseReason is fixed at construction and read-only afterwards.
 */
using System;

namespace UiPath.Studio.Contracts
{
    public sealed class CloseEventArgs : EventArgs
    {
        public CloseReason Reason { get; }

        public CloseEventArgs(CloseReason closeReason)
        {
            Reason = closeReason;
        }
    }
}
