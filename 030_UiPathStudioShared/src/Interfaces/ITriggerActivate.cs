/*
 * Pairs an Activate request with an ActivateTriggered event.
 */
using System;

namespace UiPath.Studio.Shared.Interfaces
{
    public interface ITriggerActivate
    {
        event EventHandler ActivateTriggered;

        void Activate();
    }
}
