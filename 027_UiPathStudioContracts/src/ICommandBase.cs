/*
 * A command with parameterless CanExecute and Execute, an Executing event carrying cancel
 * arguments, and an explicit way to raise CanExecuteChanged.
 */
using System;
using System.Windows.Input;
using UiPath.Studio.Contracts.MVVM.Commands;

namespace UiPath.Studio.Contracts
{
    public interface ICommandBase : ICommand
    {
        event EventHandler<CommandCanceledEventArgs> Executing;

        bool CanExecute();
        void Execute();

        void RaiseCanExecuteChanged();
    }
}
