/*
 * A command whose execution runs as a Task. Callers can await Task, check IsExecuting, await
 * CanExecuteAsyncTask and subscribe to Executed; the command is disposable.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using UiPath.Studio.Contracts.MVVM.Commands;

namespace UiPath.Studio.Contracts
{
    public interface IAsyncCommandBase : ICommandBase, ICommand, IDisposable
    {
        event EventHandler<CommandExecutedEventArgs> Executed;

        Task Task { get; }

        bool IsExecuting { get; }

        Task<bool> CanExecuteAsyncTask { get; }
    }
}
