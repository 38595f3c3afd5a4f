/*
 * Task-based commands: the execute delegate returns a Task, kept in Task while it runs; the
 * command cannot execute again until that task has finished.
 */
using System;
using System.Threading.Tasks;
using UiPath.Studio.Contracts;
using UiPath.Studio.Shared.MVVM.Commands.Interfaces;

namespace UiPath.Studio.Shared.MVVM.Commands
{
    /// <summary>
    /// The base gets no action, so only its predicate is used; Execute and its checks are
    /// overridden here.
    /// </summary>
    public class TaskCommand<TExecuteParameter, TCanExecuteParameter, TProgress> : Command<TExecuteParameter, TCanExecuteParameter>, IAsyncCommandBase
        where TProgress : ITaskProgressReport
    {
        private readonly Func<TExecuteParameter, Task> _execute;

        public TaskCommand(Func<TExecuteParameter, Task> execute, Func<TCanExecuteParameter, bool> canExecute = null, object tag = null)
            : base(null, canExecute, tag)
        {
            _execute = execute;
        }

        /// <summary>
        /// Starts completed, so awaiting it before any run returns at once; each accepted Execute
        /// replaces it.
        /// </summary>
        public Task Task { get; private set; } = Task.CompletedTask;

        public bool IsExecuting { get; private set; }

        /// <summary>
        /// Runs the synchronous check with a null parameter; the task it returns is already
        /// complete.
        /// </summary>
        public Task<bool> CanExecuteAsyncTask => Task.FromResult(CanExecute());

        /// <summary>
        /// While a run is going, the predicate is not consulted at all.
        /// </summary>
        public override bool CanExecute(object parameter) => !IsExecuting && base.CanExecute(parameter);

        public override void Execute(object parameter)
        {
            if (!CanExecute(parameter) || !RaiseExecuting(parameter))
            {
                return;
            }

            // Not awaited here: an exception from the delegate ends up in Task rather than
            // reaching the caller, so awaiting Task is the only way to see it.
            Task = ExecuteAsync(parameter);
        }

        private async Task ExecuteAsync(object parameter)
        {
            // Set before the first await, so a second Execute made right after this one already
            // finds the command busy.
            IsExecuting = true;
            RaiseCanExecuteChanged();
            try
            {
                await _execute(Convert<TExecuteParameter>(parameter));
            }
            finally
            {
                // Reset in finally, so a throwing delegate does not leave the command disabled;
                // Executed comes after this block and so only follows a run that succeeded.
                IsExecuting = false;
                RaiseCanExecuteChanged();
            }

            RaiseExecuted(parameter);
        }

        public void Dispose()
        {
        }
    }

    public class TaskCommand<TExecuteParameter> : TaskCommand<TExecuteParameter, TExecuteParameter, ITaskProgressReport>, IAsyncCommand<TExecuteParameter>
    {
        public TaskCommand(Func<TExecuteParameter, Task> execute, Func<TExecuteParameter, bool> canExecute = null, object tag = null)
            : base(execute, canExecute, tag)
        {
        }
    }

    public class TaskCommand : TaskCommand<object>
    {
        /// <summary>
        /// Parameterless form: both delegates are wrapped to ignore the parameter, and a null
        /// predicate stays null.
        /// </summary>
        public TaskCommand(Func<Task> execute, Func<bool> canExecute = null, object tag = null)
            : base(_ => execute(), canExecute == null ? null : _ => canExecute(), tag)
        {
        }
    }
}
