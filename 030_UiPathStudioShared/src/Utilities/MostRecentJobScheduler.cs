namespace UiPath.Studio.Shared.Utilities
{
    /// <summary>
    /// Runs one job at a time and only the most recent one: firing a job cancels the running one
    /// and starts the new one once the cancelled one has ended.
    /// </summary>
    public sealed class MostRecentJobScheduler<T>
    {
        private readonly Func<T, CancellationToken, Task<bool>> _handler;
        private readonly object _lock = new object();
        private CancellationTokenSource _current;
        private Task _currentJob = Task.CompletedTask;

        public MostRecentJobScheduler(Func<T, CancellationToken, Task<bool>> handler)
        {
            _handler = handler;
        }

        public void FireJob(T job)
        {
            lock (_lock)
            {
                _current?.Cancel();
                var cancellation = _current = new CancellationTokenSource();
                var previous = _currentJob;
                _currentJob = Task.Run(async () =>
                {
                    await previous.ContinueWith(_ => { }, TaskScheduler.Default);
                    if (!cancellation.IsCancellationRequested)
                    {
                        await _handler(job, cancellation.Token);
                    }
                });
            }
        }

        /// <summary>Waits until the most recently fired job has ended.</summary>
        public Task WaitCurrentJob(CancellationToken ct)
        {
            lock (_lock)
            {
                return _currentJob.WaitAsync(ct);
            }
        }
    }
}
