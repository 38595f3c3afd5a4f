/*
 * Closes an Actipro ribbon PopupButton when the command of one of its menu items starts executing,
 * but only if that PopupButton has the attached ShouldCloseOnMenuItemExecute flag set to true
 * (default false). The behavior is attached to each MenuItem. Initialize finds the enclosing
 * ribbon Menu, takes that menu's Parent as the PopupButton, and hooks the command's Executing
 * event only when the command is a CommandBase and the flag is true. Clear unhooks the event and
 * forgets both references, so the lookup is repeated each time the item loads.
 */
using System.Windows;
using System.Windows.Controls;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using UiPath.Studio.Contracts.MVVM.Commands;
using UiPath.Studio.Shared.MVVM.Commands;
using UiPath.Studio.Shared.Utilities;

namespace UiPath.Studio.Shared.Behaviors
{
    public class ClosePopupButtonOnMenuItemExecuteBehavior : BehaviorBase<System.Windows.Controls.MenuItem>
    {
        /// <summary>
        /// Read from the PopupButton, not from the menu item that carries the behavior.
        /// </summary>
        public static readonly DependencyProperty ShouldCloseOnMenuItemExecuteProperty =
            DependencyProperty.RegisterAttached("ShouldCloseOnMenuItemExecute", typeof(bool), typeof(ClosePopupButtonOnMenuItemExecuteBehavior), new PropertyMetadata(false));

        public static bool GetShouldCloseOnMenuItemExecute(DependencyObject obj)
        {
            return (bool)obj.GetValue(ShouldCloseOnMenuItemExecuteProperty);
        }

        public static void SetShouldCloseOnMenuItemExecute(DependencyObject obj, bool value)
        {
            obj.SetValue(ShouldCloseOnMenuItemExecuteProperty, value);
        }

        private CommandBase _command;
        private PopupButton _popupButton;

        protected override void Initialize()
        {
            base.Initialize();

            if (AssociatedObject is System.Windows.Controls.MenuItem menuItem && menuItem.Command is CommandBase command)
            {
                // If the menu's Parent is not a PopupButton, or no ribbon Menu is found,
                // _popupButton stays null and nothing is hooked.
                _popupButton = AssociatedObject.GetParent<ActiproSoftware.Windows.Controls.Ribbon.Controls.Menu>()?.Parent as PopupButton;

                // A null button yields no bool, so the pattern fails and the command is left
                // unhooked.
                if (_popupButton?.GetValue(ShouldCloseOnMenuItemExecuteProperty) is bool shouldClose && shouldClose)
                {
                    _command = command;
                    _command.Executing += OnCommandExecuting;
                }
            }
        }

        protected override void Clear()
        {
            base.Clear();
            // _command is null whenever Initialize's conditions did not all hold.
            if (_command != null)
            {
                _command.Executing -= OnCommandExecuting;
            }
            _command = null;
            _popupButton = null;
        }

        private void OnCommandExecuting(object sender, CommandCanceledEventArgs e)
        {
            // The event args are not used, so this only closes the popup and does not cancel the
            // command.
            if (_popupButton != null)
            {
                _popupButton.IsPopupOpen = false;
            }
        }
    }
}
