// This file is internal to Studio

using System;

namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// Chat message that can be sent by the <see cref="UiPath.Studio.Contracts.IAutopilotService"/>
    /// </summary>
    public class AutopilotChatMessage
    {
        public AutopilotChatMessage(AutopilotChatMessageType type, string content)
        {
            Type = type;
            Content = content;
        }

        public AutopilotChatMessageType Type { get; }
        public string Content { get; }

    }
}
