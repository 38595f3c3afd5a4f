/*
 * Application-level commands. Close project, close workspace and open are asynchronous and take
 * arguments; opening help, the logs folder or project settings, and toggling all panels, are plain
 * ICommandBase commands.
 */
namespace UiPath.Studio.Contracts
{
    public interface IApplicationCommands
    {
        IAsyncCommand<ApplicationCloseProjectCommandArgs> CloseProjectCommand { get; }
        IAsyncCommand<ApplicationCloseProjectCommandArgs> CloseWorkspaceCommand { get; }
        IAsyncCommand<object> OpenCommand { get; }

        ICommandBase OpenHelpCommand { get; }
        ICommandBase OpenLogsFolderCommand { get; }
        ICommandBase OpenProjectSettingsCommand { get; }

        ICommandBase ShowHidePanelsAllCommand { get; }
    }
}
