using System.Threading.Tasks;
using UiPath.Shared;

namespace UiPath.Studio.Contracts
{
    /// <summary>
    ///     Interface for proxying the execution of commands on the ShellViewModel.
    /// </summary>
    /// <typeparam name="TCommand">
    ///     The type of the commands.
    /// </typeparam>
    public interface IShellServiceProxy<TCommand>
    {
        /// <summary>
        ///     Executes the command registered with a key equal or less that the given command.
        /// </summary>
        /// <param name="command">
        ///     The command which is used as base for the execution.
        /// </param>
        /// <returns>
        ///     A task which completes when the command execution is complete.
        /// </returns>
        Task Execute(TCommand command);

        Task ExecuteUnsafe(TCommand command);

        /// <summary>
        ///     Occurs when a command was executed.
        /// </summary>
        event AsyncEventHandler<TCommand> Executed;
    }
}
