/*
 * Defines a window shown in Studio with a display name, icon brush, tooltip, content, a settable
 * selection flag, and Closing and Closed events. Closing uses CancelEventArgs, and TryClose
 * returns a bool.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace UiPath.Studio.Contracts
{
    public interface IStudioWindow : INotifyPropertyChanged
    {
        event EventHandler Closed;
        event EventHandler<System.ComponentModel.CancelEventArgs> Closing;

        string DisplayName { get; }

        DrawingBrush IconBrush { get; }

        string Tooltip { get; }

        FrameworkElement WindowContent { get; }

        bool TryClose();

        bool IsSelected { get; set; }
    }
}
