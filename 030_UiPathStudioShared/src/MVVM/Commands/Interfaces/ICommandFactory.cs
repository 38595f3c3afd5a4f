/*
 * Creates synchronous and task-based commands, generic or parameterless, each with an optional
 * can-execute predicate; the task-based variants take a delegate that returns a Task.
 */
using System;
using System.Threading.Tasks;

namespace UiPath.Studio.Shared.MVVM.Commands.Interfaces
{
    public interface ICommandFactory
    {
        Command<T> CreateCommand<T>(Action<T> execute, Func<T, bool> canExecute = null);

        Command CreateCommand(Action execute, Func<bool> canExecute = null);

        TaskCommand<T> CreateTaskCommand<T>(Func<T, Task> execute, Func<T, bool> canExecute = null);

        TaskCommand CreateTaskCommand(Func<Task> execute, Func<bool> canExecute = null);
    }
}
