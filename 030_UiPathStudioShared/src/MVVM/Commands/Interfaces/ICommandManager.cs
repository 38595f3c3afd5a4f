/*
 * The application's keyboard command handling, which a modal window suspends while it is shown.
 */
namespace UiPath.Studio.Shared.MVVM.Commands.Interfaces
{
    public interface ICommandManager
    {
        void RequestSuspendKeyboardEvents();

        void RequestRestoreKeyboardEvents();
    }
}
