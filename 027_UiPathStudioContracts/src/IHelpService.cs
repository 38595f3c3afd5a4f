/*
 * Exposes an open-help command and lets other help commands subscribe to it or unsubscribe.
 */
namespace UiPath.Studio.Contracts
{
    public interface IHelpService
    {
        ICommandBase OpenHelpCommand { get; }

        void SubscribeCommand(ICommandBase helpCommand);
        void UnsubscribeCommand(ICommandBase helpCommand);
    }
}
