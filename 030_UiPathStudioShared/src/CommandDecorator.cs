/*
 * Wraps a command with a fixed target, so executing or querying the wrapper ignores its own
 * parameter and passes that target to the wrapped command. Two wrappers are equal when they hold
 * the same command and equal targets. The hash code combines the same two values, which keeps it
 * consistent with equality.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;
using UiPath.Studio.Shared.MVVM.Commands;

namespace UiPath.Studio.Shared
{
    public class CommandDecorator : Command<object>, IEquatable<CommandDecorator>
    {
        public CommandDecorator(ICommand command, object target) : base(
            o => command.Execute(target), o => command.CanExecute(target), null)
        {
            this.Command = command;
            this.Target = target;
        }

        public ICommand Command { get; }
        public object Target { get; }

        [Conditional("DEBUG")]
        public void AssertGetHashCode()
        {
        }

        public override bool Equals(object obj)
        {
            if (!(obj is CommandDecorator cmdDecorator))
                return false;

            return Equals(cmdDecorator);
        }

        public bool Equals(CommandDecorator commandDecorator)
        {
            // The command is compared by reference and the target through object.Equals, so two
            // null targets match.
            return commandDecorator != null && this.Command == commandDecorator.Command && object.Equals(this.Target, commandDecorator.Target);
        }

        public override int GetHashCode()
        {
            return (this.Command?.GetHashCode() ?? 0) * 31 + (this.Target?.GetHashCode() ?? 0);
        }
    }
}
