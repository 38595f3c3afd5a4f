/*
 * Fixed description of an executed command: the ICommand, an optional parameter and an optional
 * property name. Unlike the other command arguments, it does not derive from EventArgs.
 */
using System.Windows.Input;

namespace UiPath.Studio.Contracts.MVVM.Commands;

public sealed class CommandExecutedEventArgs
{
    public CommandExecutedEventArgs(ICommand command, object? commandParameter = null, string commandPropertyName = null)
    {
        Command = command;
        CommandParameter = commandParameter;
        CommandPropertyName = commandPropertyName;
    }

    public ICommand Command { get; }

    public object? CommandParameter { get; }

    public string? CommandPropertyName { get; }
}
