using System;

namespace UiPath.Studio.Shared.Wrappers
{
    /// <summary>
    /// Timer wrapper with a Tick event, a settable interval, and explicit Start and Stop.
    /// </summary>
    public interface IDispatcherTimer
    {
        event EventHandler Tick;
        TimeSpan Interval { get; set; }

        void Start();
        void Stop();
    }
}
