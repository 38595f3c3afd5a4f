/*
 * Mutual exclusion over a one-slot semaphore, usable from sync or async code: Acquire or
 * AcquireSync waits for the slot and returns a handle whose Dispose releases it, throwing
 * TimeoutException when the wait times out.
 */
using System.Threading;

namespace UiPath.Studio.JitAssemblyCompiler.Helpers;

public sealed class AsyncLock : IDisposable
{
    private readonly SemaphoreSlim _semaphore;
    private int _disposed;

    private static readonly TimeSpan Infinite = Timeout.InfiniteTimeSpan;

    private struct ReleaseLock : IDisposable
    {
        private SemaphoreSlim _semaphore;

        public ReleaseLock(SemaphoreSlim semaphore) => _semaphore = semaphore;

        /// <summary>
        /// Exchanging the field to null makes a second Dispose on the same boxed handle a no-op, so
        /// the slot is released once.
        /// </summary>
        public void Dispose() => Interlocked.Exchange(ref _semaphore, null)?.Release();
    }

    public AsyncLock() => _semaphore = new SemaphoreSlim(1, 1);

    public IDisposable AcquireSync() => AcquireSync(Infinite);

    public IDisposable AcquireSync(TimeSpan timeout)
    {
        if (_semaphore.Wait(timeout)) return new ReleaseLock(_semaphore);

        throw new TimeoutException();
    }

    public Task<IDisposable> Acquire() => Acquire(Infinite);

    public async Task<IDisposable> Acquire(TimeSpan timeout)
    {
        if (await _semaphore.WaitAsync(timeout)) return new ReleaseLock(_semaphore);

        throw new TimeoutException();
    }

    public void Dispose()
    {
        if (Interlocked.CompareExchange(ref _disposed, 1, 0) == 0)
            _semaphore?.Dispose();
    }
}
