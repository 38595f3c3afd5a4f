/*
 * Thin adapter that passes IDispatcherTimer calls through to a DispatcherTimer given by the
 * caller.
 */
using System;
using System.Windows.Threading;

namespace UiPath.Studio.Shared.Wrappers
{
    public class DispatcherTimerWrapper : IDispatcherTimer
    {
        private readonly DispatcherTimer _timer;

        public DispatcherTimerWrapper(DispatcherTimer timer)
        {
            _timer = timer;
        }

        /// <summary>
        /// Handlers are attached to the wrapped timer itself; Start and Stop control that same
        /// timer.
        /// </summary>
        public event EventHandler Tick
        {
            add => _timer.Tick += value;
            remove => _timer.Tick -= value;
        }

        public TimeSpan Interval
        {
            get => _timer.Interval;
            set => _timer.Interval = value;
        }

        public void Start()
        {
            _timer.Start();
        }

        public void Stop()
        {
            _timer.Stop();
        }
    }
}
