/*
 * Counts outstanding units of work so that disposal can wait for them. Add and Remove change the
 * count under a lock. If DisposeAsync finds a nonzero count, it creates a completion source and
 * awaits it; the Remove that brings the count to zero completes it. Example: Add, Add,
 * DisposeAsync waits, Remove, Remove, then disposal finishes. After disposal both Add and Remove
 * throw.
 */
namespace UiPath.Packaging.E2ETracing;

public class PendingWorkCounter : IAsyncDisposable
{
    private int _counter;
    /// <summary>
    /// Set only while a DisposeAsync is waiting for the count to reach zero.
    /// </summary>
    private TaskCompletionSource? _tcsDispose = default;
    private bool _disposed = false;

    public void Add()
    {
        lock (this)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(nameof(PendingWorkCounter));
            }

            _counter += 1;
        }
    }

    public void Remove()
    {
        lock (this)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(nameof(PendingWorkCounter));
            }

            _counter -= 1;

            // A Remove without a matching Add throws here, after the count has already been
            // decremented.
            if (_counter < 0)
            {
                throw new InvalidOperationException();
            }

            if (_counter == 0 && _tcsDispose != null)
            {
                _tcsDispose.TrySetResult();
            }
        }
    }

    public async ValueTask DisposeAsync()
    {
        if (_disposed)
        {
            return;
        }

        lock (this)
        {
            if (_counter != 0)
            {
                // A second DisposeAsync that arrives while the first is still waiting throws.
                if (_tcsDispose != null)
                {
                    throw new InvalidOperationException();
                }

                _tcsDispose = new TaskCompletionSource();
            }
        }

        if (_tcsDispose != null)
        {
            // Awaited outside the lock so that Remove can take the lock and complete it.
            await _tcsDispose.Task;
        }

        _tcsDispose = null;
        _disposed = true;

        GC.SuppressFinalize(this);
    }
}
