/*
 * Exposes an event raised with an AutopilotChatMessage whenever a message is received.
 */
using System;

namespace UiPath.Studio.Contracts
{
    public interface IAddMessageToAutopilotChatService
    {
        event EventHandler<AutopilotChatMessage> MessageReceived;
    }
}
