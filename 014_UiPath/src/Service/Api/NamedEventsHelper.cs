/*
 * Thin wrappers over per-user named events: one side creates the event and waits on it, the other
 * signals it by name.
 */
using System.Threading;

using UiPath.Robot.Api.Shared;

namespace UiPath.Service.Api
{
    public static class NamedEventsHelper
    {
        /// <summary>
        /// Creates the event, or opens it if it exists, unsignaled and auto-reset, so each Set
        /// releases a single waiter.
        /// </summary>
        public static EventWaitHandle GetUserEvent(string handleName)
            => new EventWaitHandle(false, EventResetMode.AutoReset, handleName.GetUserNamedObject());

        public static void SetUserEvent(string handleName)
        {
            // When no one has created the event yet, there is nobody to notify and the call does
            // nothing.
            if (!EventWaitHandle.TryOpenExisting(handleName.GetUserNamedObject(), out var anEvent))
                return;

            using (anEvent)
            {
                anEvent.Set();
            }
        }
    }
}
