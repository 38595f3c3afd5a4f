/*
 * Runs the given asynchronous action on the first DisposeAsync call and ignores later calls. The
 * flag is set only after the action completes, so a throwing action runs again on the next call.
 * Empty is a shared instance that does nothing.
 */
using System;
using System.Threading.Tasks;

namespace UiPath.Studio.App.Dispose;

public sealed class AsyncDisposableAction : IAsyncDisposable
{
    private readonly Func<Task> _action;
    private bool _isDisposed;

    public AsyncDisposableAction(Func<Task> action)
    {
        _action = action ?? throw new ArgumentNullException(nameof(action));
    }

    public static IAsyncDisposable Empty { get; } = new AsyncDisposableAction(() => Task.CompletedTask);

    /// <inheritdoc/>
    public async ValueTask DisposeAsync()
    {
        if (_isDisposed)
        {
            return;
        }
        await _action();
        _isDisposed = true;
    }
}
