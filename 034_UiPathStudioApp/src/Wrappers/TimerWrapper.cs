/*
 * Wraps System.Threading.Timer behind ITimer and raises Tick from the timer callback, which runs
 * on a thread-pool thread. Start uses Interval as both the due time and the period, and Stop
 * disables the timer.
 */
using UiPath.Studio.Contracts.Wrappers;
using ITimer = UiPath.Studio.Contracts.Wrappers.ITimer;

namespace UiPath.Studio.App.Wrappers
{
    public sealed class TimerWrapper : ITimer
    {
        private readonly Timer _timer;

        private bool _isDisposed;

        public TimerWrapper()
        {
            // This constructor leaves the timer disabled until Change or Start is called, and
            // passes the Timer itself as the callback state.
            _timer = new Timer(TimerCallback);
        }

        public event TimerEventHandler? Tick;

        /// <summary>
        /// Defaults to TimeSpan.Zero. Start then fires once immediately, because a zero period
        /// turns off repeating.
        /// </summary>
        public TimeSpan Interval { get; set;  }

        public bool Change(int dueTime, int period)
        {
            return _timer.Change(dueTime, period);
        }

        public bool Change(TimeSpan dueTime, TimeSpan period)
        {
            return _timer.Change(dueTime, period);
        }

        public bool Change(long dueTime, long period)
        {
            return _timer.Change(dueTime, period);
        }

        public bool Start()
        {
            return _timer.Change(Interval, Interval);
        }

        public bool Stop()
        {
            // -1 is the infinite value for both the due time and the period, which stops further
            // callbacks.
            return _timer.Change(-1, -1);
        }

        private void TimerCallback(object? state)
        {
            Tick?.Invoke(this, new TimerEventArgs(state));
        }

        public void Dispose()
        {
            // Makes repeated Dispose calls harmless.
            if (_isDisposed)
            {
                return;
            }

            _timer.Dispose();
            _isDisposed = true;
        }
    }
}
