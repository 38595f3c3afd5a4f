/*
 * Exposes a WPF Window through IWindow. It forwards DataContext, Title, Show and Close to the
 * window. It re-raises the window's Closed, Closing, Loaded and ContentRendered events with the
 * wrapper as sender. Derived classes supply ShowDialog.
 */
using System;
using System.ComponentModel;
using System.Windows;
using UiPath.Studio.Shared.Interfaces;

namespace UiPath.Studio.Shared.Views
{
    public abstract class WindowWrapperBase : IWindow
    {
        protected readonly Window _window;

        /// <summary>
        /// Set by the window's Closed event; after that, Close does nothing.
        /// </summary>
        private bool _isClosed;

        public event EventHandler Closed;
        public event CancelEventHandler Closing;
        public event EventHandler Loaded;
        public event EventHandler ContentRendered;

        /// <summary>
        /// Handlers are attached for the wrapper's whole lifetime and are never removed.
        /// </summary>
        public WindowWrapperBase(Window window)
        {
            _window = window;
            _window.Closed += OnClosed;
            _window.Closing += OnClosing;
            _window.Loaded += OnLoaded;
            _window.ContentRendered += OnContentRendered;
        }

        public object DataContext
        {
            get => _window.DataContext;
            set => _window.DataContext = value;
        }

        public string Title
        {
            get => _window.Title;
            set => _window.Title = value;
        }

        public abstract bool? ShowDialog();

        public void Close()
        {
            // Guards against closing a window that has already raised Closed.
            if (_isClosed)
                return;

            _window.Close();
        }

        public void Show()
        {
            _window.Show();
        }

        private void OnClosed(object sender, EventArgs e)
        {
            _isClosed = true;
            Closed?.Invoke(this, e);
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            // Subscribers get the same CancelEventArgs, so setting Cancel stops the window from
            // closing.
            Closing?.Invoke(this, e);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            Loaded?.Invoke(this, e);
        }

        private void OnContentRendered(object sender, EventArgs e)
        {
            ContentRendered?.Invoke(this, e);
        }
    }
}
