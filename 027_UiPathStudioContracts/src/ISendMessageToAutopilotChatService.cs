/*
 * Sends one AutopilotChatMessage asynchronously through a single method.
 */
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts
{
    public interface ISendMessageToAutopilotChatService
    {
        Task SendMessage(AutopilotChatMessage message);
    }
}
