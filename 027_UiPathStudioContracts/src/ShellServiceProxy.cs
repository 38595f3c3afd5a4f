/*
 * Turns a command into an Executed event awaited across async subscribers; Execute goes through
 * SafeInvokeAsync, ExecuteUnsafe through InvokeAsync, and both are virtual.
 */
using System.Threading.Tasks;

using UiPath.Shared;

namespace UiPath.Studio.Contracts;

public class ShellServiceProxy<TCommand> : IShellServiceProxy<TCommand>
{
    public event AsyncEventHandler<TCommand> Executed;

    public virtual Task Execute(TCommand command)
    {
        return AsyncEventInvoker.SafeInvokeAsync(Executed, this, command);
    }

    public virtual Task ExecuteUnsafe(TCommand command)
    {
        return AsyncEventInvoker.InvokeAsync(Executed, this, command);
    }
}
