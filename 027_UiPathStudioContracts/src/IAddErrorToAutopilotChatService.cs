using System;

namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// Service that allows external categories (e.g., DevTest) to send
    /// error messages to the Autopilot chat. Placed in Studio.Contracts
    /// so that UiPath.Apps.Workbench can resolve it without depending
    /// on the concrete Autopilot implementation.
    /// </summary>
    public interface IAddErrorToAutopilotChatService
    {
        /// <summary>
        /// Fired when an external source needs to add an error
        /// card to the Autopilot chat.
        /// </summary>
        event EventHandler<string> ErrorReceived;
    }
}
