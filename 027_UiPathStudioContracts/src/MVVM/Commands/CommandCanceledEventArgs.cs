/*
 * Command event arguments with a settable Cancel flag. The parameter is assigned through the
 * base's protected setter.
 */
namespace UiPath.Studio.Contracts.MVVM.Commands;

public sealed class CommandCanceledEventArgs : CommandEventArgs
{
    public CommandCanceledEventArgs(object? commandParameter = null) : base(null!)
    {
        CommandParameter = commandParameter;
    }

    public bool Cancel { get; set; }
}
