/*
 * Disposable timer raising Tick through its own TimerEventHandler delegate; Change comes in int,
 * TimeSpan and long forms, and Change, Start and Stop each return a bool.
 */
using System;

namespace UiPath.Studio.Contracts.Wrappers
{
    public delegate void TimerEventHandler(object sender, TimerEventArgs e);

    public interface ITimer : IDisposable
    {
        event TimerEventHandler Tick;
        TimeSpan Interval { get; set; }

        bool Change(int dueTime, int period);

        bool Change(TimeSpan dueTime, TimeSpan period);

        bool Change(long dueTime, long period);

        bool Start();

        bool Stop();
    }
}
