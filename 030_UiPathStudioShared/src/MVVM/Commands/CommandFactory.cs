/*
 * The ICommandFactory the view models are given: builds the commands of this namespace.
 */
using System;
using System.Threading.Tasks;
using UiPath.Studio.Shared.MVVM.Commands.Interfaces;

namespace UiPath.Studio.Shared.MVVM.Commands
{
    /// <summary>
    /// Each call builds a new command with no tag, so its Tag is null.
    /// </summary>
    public class CommandFactory : ICommandFactory
    {
        public Command<T> CreateCommand<T>(Action<T> execute, Func<T, bool> canExecute = null) => new Command<T>(execute, canExecute);

        public Command CreateCommand(Action execute, Func<bool> canExecute = null) => new Command(execute, canExecute);

        /// <summary>
        /// The task variants start the delegate, keep its task, and refuse another run until that
        /// task has ended.
        /// </summary>
        public TaskCommand<T> CreateTaskCommand<T>(Func<T, Task> execute, Func<T, bool> canExecute = null) => new TaskCommand<T>(execute, canExecute);

        public TaskCommand CreateTaskCommand(Func<Task> execute, Func<bool> canExecute = null) => new TaskCommand(execute, canExecute);
    }
}
