using System;

namespace UiPath.Studio.App.Dispose;

/// <summary>
/// Runs the given action on the first Dispose call and ignores later calls. Because the flag is set
/// after the action, a throwing action is retried on the next Dispose.
/// </summary>
public sealed class DisposableAction : IDisposable
{
    private readonly Action _action;
    private bool _isDisposed;

    public DisposableAction(Action action)
    {
        _action = action ?? throw new ArgumentNullException(nameof(action));
    }

    public static IDisposable Empty { get; } = new DisposableAction(() => { });

    /// <inheritdoc/>
    public void Dispose()
    {
        if (_isDisposed)
        {
            return;
        }
        _action();
        _isDisposed = true;
    }
}
