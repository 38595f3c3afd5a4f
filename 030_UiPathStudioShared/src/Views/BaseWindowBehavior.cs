/*
 * Gives WPF windows common dialog behavior. Escape closes the window, and a DialogViewModelBase
 * data context can close it with a result. The view model is told when the window is first shown
 * and when it is closing. Handlers are moved between data contexts as the context changes. After
 * closing, the context is detached and focus goes back to the owner or the main window.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using UiPath.Studio.Shared.ViewModels;

namespace UiPath.Studio.Shared.Views
{
    public class BaseWindowBehavior
    {
        protected Window _window;

        /// <summary>
        /// Subscribes every window handler; the window passed in is kept for all later calls.
        /// </summary>
        public virtual void Attach(Window window)
        {
            _window = window;

            _window.ContentRendered += OnContentRendered;
            _window.DataContextChanged += ChangesWindow_DataContextChanged;
            _window.Closing += OnClosing;
            _window.Closed += OnClosed;
            _window.KeyDown += OnKeyDown;
        }

        /// <summary>
        /// Marking the key as handled stops Escape from being processed further once the window
        /// closes.
        /// </summary>
        protected virtual void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                _window.Close();
            }
        }

        public virtual void InvalidateCommands()
        {
            (_window.DataContext as DialogViewModelBase)?.InvalidateOkCommand();
        }

        protected virtual void AttachEvents(object dataContext)
        {
            if (dataContext is DialogViewModelBase vm)
            {
                vm.OnClose += Vm_OnClose;
            }
        }

        protected virtual void DetachEvents(object dataContext)
        {
            if (dataContext is DialogViewModelBase vm)
            {
                vm.OnClose -= Vm_OnClose;
            }
        }

        /// <summary>
        /// Lets the view model close the window with a result. Setting DialogResult is only valid
        /// for a window opened with ShowDialog.
        /// </summary>
        protected virtual void Vm_OnClose(object sender, bool? dialogResult)
        {
            _window.DialogResult = dialogResult;
            _window.Close();
        }
        
        /// <summary>
        /// Moves the OnClose subscription from the old view model to the new one, so only the
        /// current context can close the window.
        /// </summary>
        private void ChangesWindow_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            DetachEvents(e.OldValue);
            AttachEvents(e.NewValue);
        }

        /// <summary>
        /// Clearing DataContext raises DataContextChanged, which calls DetachEvents once more;
        /// removing a handler that is not subscribed has no effect.
        /// </summary>
        private void OnClosed(object sender, EventArgs e)
        {
            DetachEvents(_window.DataContext);
            _window.DataContext = null;

            if (_window.Owner != null)
            {
                _window.Owner.Focus();
            }
            else
            {
                Application.Current.MainWindow?.Focus();
            }
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            (_window.DataContext as DialogViewModelBase)?.OnClosing(_window.DialogResult);
        }

        /// <summary>
        /// The handler unsubscribes itself, so OnShown runs only after the first render.
        /// </summary>
        private void OnContentRendered(object sender, EventArgs e)
        {
            _window.ContentRendered -= OnContentRendered;
            (_window.DataContext as DialogViewModelBase)?.OnShown();
            InvalidateRender();
        }

        private void InvalidateRender()
        {
            _window.InvalidateRender();
        }
    }
}
