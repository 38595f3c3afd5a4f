/*
 * Raises an event by calling each subscriber one at a time. An exception from one handler is
 * written to Trace and does not stop the handlers after it. A null event, or one with no
 * subscribers, does nothing. The non-generic overload passes EventArgs.Empty.
 */
using System;
using System.Diagnostics;

namespace UiPath.Studio.App.Desktop.Utilities;

public static class EventExtensions
{
    public static void SafeInvoke(this EventHandler eventHandler, object sender)
    {
        var invocationList = eventHandler?.GetInvocationList();
        
        if (invocationList == null || invocationList.Length < 1)
        {
            return;
        }
        
        // Calling the delegates one by one, instead of invoking the multicast delegate, is what
        // lets later handlers still run after a failure.
        foreach (var handler in invocationList)
        {
            try
            {
                ((EventHandler)handler).Invoke(sender, EventArgs.Empty);
            }
            catch (Exception e)
            {
                Trace.TraceError(e.ToString());
            }
        }
    }

    public static void SafeInvoke<TArgs>(this EventHandler<TArgs> eventHandler, object sender, TArgs args)
        where TArgs : EventArgs
    {
        var invocationList = eventHandler?.GetInvocationList();
        
        if (invocationList == null || invocationList.Length < 1)
        {
            return;
        }
        
        // Handlers run in subscription order, and each one receives the same args instance.
        foreach (var handler in invocationList)
        {
            try
            {
                ((EventHandler<TArgs>)handler).Invoke(sender, args);
            }
            catch (Exception e)
            {
                Trace.TraceError(e.ToString());
            }
        }
    }
}
