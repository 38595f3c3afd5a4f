/*
 * Base arguments for command events that hold the command parameter. Only derived classes can
 * reassign it after construction.
 */
using System;

namespace UiPath.Studio.Contracts.MVVM.Commands
{
    public class CommandEventArgs : EventArgs
    {
        public CommandEventArgs(object? commandParameter = null)
        { 
            CommandParameter = commandParameter;
        }

        public object? CommandParameter { get; protected set; }
    }
}
