/*
 * Two kinds of Autopilot chat message: Error and SequenceGeneration.
 */
namespace UiPath.Studio.Contracts
{
    public enum AutopilotChatMessageType
    {
        Error,
        SequenceGeneration
    }
}
