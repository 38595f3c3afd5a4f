/*
 * Base of the view-model commands: raises Executing (which a handler may cancel) before a run,
 * Executed after it, and CanExecuteChanged on request.
 */
using System;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.MVVM.Commands;

namespace UiPath.Studio.Shared.MVVM.Commands
{
    public abstract class CommandBase : ICommandBase
    {
        protected CommandBase(object tag = null)
        {
            Tag = tag;
        }

        public event EventHandler CanExecuteChanged;

        public event EventHandler<CommandCanceledEventArgs> Executing;

        public event EventHandler<CommandExecutedEventArgs> Executed;

        public object Tag { get; }

        public bool CanExecute() => CanExecute(null);

        public abstract bool CanExecute(object parameter);

        public void Execute() => Execute(null);

        public abstract void Execute(object parameter);

        public virtual void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// Returns false when an Executing handler cancelled the run.
        /// </summary>
        protected bool RaiseExecuting(object parameter)
        {
            var args = new CommandCanceledEventArgs(parameter);
            Executing?.Invoke(this, args);
            return !args.Cancel;
        }

        protected void RaiseExecuted(object parameter) => Executed?.Invoke(this, new CommandExecutedEventArgs(this, parameter));

        /// <summary>
        /// A parameter of another type (or null) reaches the delegates as default.
        /// </summary>
        protected static T Convert<T>(object parameter) => parameter is T value ? value : default;
    }
}
