/*
 * Dispatcher-timer style contract: a Tick event, an Interval, an enabled flag, Start and Stop.
 */
using System;

namespace UiPath.Studio.Contracts.Wrappers
{
    public interface IDispatcherTimer
    {
        event EventHandler Tick;

        TimeSpan Interval { get; set; }

        bool IsEnabled { get; set; }

        void Start();

        void Stop();
    }
}
