/*
 * Registers commands with key gestures and unregisters them by command or by name. It exposes
 * command bindings and gestures, checks whether a gesture is registered, and raises
 * ShortcutChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Input;

namespace UiPath.Studio.Contracts
{
    public interface IShortcutService
    {
        ICollection GetCommandBindings();

        void RegisterCommand(string commandName, ICommand command, KeyGesture hotKey);

        void UnregisterCommand(ICommand command);

        void UnregisterCommand(string commandName);

        /// <summary>
        /// Returns a sequence, so one command can map to several gestures.
        /// </summary>
        IEnumerable<KeyGesture> GetKeyGestures(ICommand command);

        bool IsKeyRegistered(KeyGesture gesture);

        event EventHandler<ShortcutChangedEventArgs> ShortcutChanged;
    }
}
