/*
 * Synchronous commands: an execute action and an optional can-execute predicate, generic in the
 * parameter of each, or parameterless.
 */
using System;

namespace UiPath.Studio.Shared.MVVM.Commands
{
    /// <summary>
    /// The predicate and the action each convert the raw parameter on their own, so both see a
    /// parameter of the wrong type, or null, as the default of their own type.
    /// </summary>
    public class Command<TExecuteParameter, TCanExecuteParameter> : CommandBase
    {
        private readonly Action<TExecuteParameter> _execute;
        private readonly Func<TCanExecuteParameter, bool> _canExecute;

        public Command(Action<TExecuteParameter> execute, Func<TCanExecuteParameter, bool> canExecute = null, object tag = null)
            : base(tag)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        /// <summary>
        /// With no predicate the command can always execute.
        /// </summary>
        public override bool CanExecute(object parameter) =>
            _canExecute == null || _canExecute(Convert<TCanExecuteParameter>(parameter));

        public override void Execute(object parameter)
        {
            // Execute repeats the CanExecute check, so calling it while disabled does nothing; an
            // Executing handler can still cancel the run. Executed follows only when the action
            // returns without throwing, and is raised even when no action was given.
            if (!CanExecute(parameter) || !RaiseExecuting(parameter))
            {
                return;
            }

            _execute?.Invoke(Convert<TExecuteParameter>(parameter));
            RaiseExecuted(parameter);
        }
    }

    public class Command<TExecuteParameter> : Command<TExecuteParameter, TExecuteParameter>
    {
        public Command(Action<TExecuteParameter> execute, Func<TExecuteParameter, bool> canExecute = null, object tag = null)
            : base(execute, canExecute, tag)
        {
        }
    }

    public class Command : Command<object>
    {
        /// <summary>
        /// The parameterless delegates are wrapped to ignore the parameter; a null predicate stays
        /// null, so CanExecute stays true.
        /// </summary>
        public Command(Action execute, Func<bool> canExecute = null, object tag = null)
            : base(_ => execute(), canExecute == null ? null : _ => canExecute(), tag)
        {
        }
    }
}
