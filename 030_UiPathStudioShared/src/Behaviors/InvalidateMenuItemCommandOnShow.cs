/*
 * Makes a menu item re-query its command's CanExecute each time the item becomes visible, by
 * calling RaiseCanExecuteChanged. Only commands that implement ICommandBase are hooked; for any
 * other command the object does nothing. Dispose unhooks the handler and records IsDisposed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Shared.Behaviors
{
    public sealed class InvalidateMenuItemCommandOnShow : IDisposable
    {
        internal MenuItem MenuItem { get; }
        private readonly ICommandBase _command;

        internal bool IsDisposed { get; private set; }

        public InvalidateMenuItemCommandOnShow(MenuItem menuItem)
        {
            MenuItem = menuItem;
            _command = MenuItem.Command as ICommandBase;
            if (_command != null)
            {
                menuItem.IsVisibleChanged += MenuItem_IsVisibleChanged;
            }
        }

        private void MenuItem_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Transitions to hidden are ignored.
            if ((bool)e.NewValue)
            {
                _command.RaiseCanExecuteChanged();
            }
        }

        public void Dispose()
        {
            IsDisposed = true;
            // Harmless even when the constructor subscribed nothing.
            MenuItem.IsVisibleChanged -= MenuItem_IsVisibleChanged;
        }
    }
}
