/*
 * Carries the ICommand involved in a shortcut change; it does not derive from EventArgs.
 */
using System.Windows.Input;

namespace UiPath.Studio.Contracts;

public sealed class ShortcutChangedEventArgs
{
    public ICommand Command { get; set; }
}
