using System;
using System.Diagnostics;

namespace UiPath.Shared.Events
{
    /// <summary>
    /// Raises events so that one failing subscriber cannot stop the rest: each is called on its
    /// own, in subscription order, and an exception is traced and swallowed.
    /// </summary>
    public static class EventExtensions
    {
        public static void SafeInvoke(this EventHandler eventHandler, object sender)
        {
            foreach (var receiver in eventHandler?.GetInvocationList() ?? Array.Empty<Delegate>())
            {
                try
                {
                    ((EventHandler)receiver)(sender, EventArgs.Empty);
                }
                catch (Exception exception)
                {
                    Trace.TraceError(exception.ToString());
                }
            }
        }

        public static void SafeInvoke<TArgs>(this EventHandler<TArgs> eventHandler, object sender, TArgs args)
        {
            foreach (var receiver in eventHandler?.GetInvocationList() ?? Array.Empty<Delegate>())
            {
                try
                {
                    ((EventHandler<TArgs>)receiver)(sender, args);
                }
                catch (Exception exception)
                {
                    Trace.TraceError(exception.ToString());
                }
            }
        }
    }
}
