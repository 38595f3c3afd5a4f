/*
 * Wrapper whose modal display goes through a command manager.
 */
using UiPath.Studio.Shared.MVVM.Commands.Interfaces;
using System.Windows;
using UiPath.Studio.Shared.Utilities;

namespace UiPath.Studio.Shared.Views
{
    public class WindowWrapper : WindowWrapperBase
    {
        private readonly ICommandManager _commandManager;

        /// <summary>
        /// The command manager is kept for every ShowDialog call on this wrapper.
        /// </summary>
        public WindowWrapper(Window window, ICommandManager commandManager)
            : base(window)
        {
            _commandManager = commandManager;
        }

        public override bool? ShowDialog()
        {
            // Delegates to the ShowDialogAndDisableCommands extension with the stored command
            // manager.
            return _window.ShowDialogAndDisableCommands(_commandManager);
        }
    }
}
