using System;

namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// Provides commands specific to the command palette and its embedded search component.
    /// </summary>
    public interface ICommandPaletteCommands
    {
        /// <summary>
        /// Gets the command palette's container command to open the window
        /// </summary>
        ICommandBase OpenCommandPaletteCommand { get; }

        /// <summary>
        /// Gets the command to invoke opening of the universal search tab
        /// </summary>
        ICommandBase UniversalSearchCommand { get; }

        /// <summary>
        /// Gets the command to invoke opening of the activity search tab
        /// </summary>
        ICommandBase CommandPaletteAddActivityCommand { get; }

        /// <summary>
        /// Event raised when the command palette is closed
        /// </summary>
        event EventHandler<CloseEventArgs> CommandPaletteClosed;
    }
}
