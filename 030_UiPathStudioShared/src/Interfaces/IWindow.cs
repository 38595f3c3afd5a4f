/*
 * WPF window seen through an interface: lifecycle events, data context and title, and showing it
 * either modelessly or as a dialog. Closing passes CancelEventArgs, so a handler can cancel the
 * close.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace UiPath.Studio.Shared.Interfaces
{
    public interface IWindow
    {
        event EventHandler Closed;
        event CancelEventHandler Closing;
        event EventHandler Loaded;
        event EventHandler ContentRendered;
        object DataContext { get; set; }
        string Title { get; set; }
        void Close();
        void Show();
        bool? ShowDialog();
    }
}
