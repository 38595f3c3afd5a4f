/*
 * Raises events so that one failing subscriber cannot stop the rest. Each delegate in the
 * invocation list is called on its own, in subscription order, and any exception is traced and
 * swallowed. The dispatcher variants pass the same loop to the given dispatcher service.
 */
using System;
using System.Diagnostics;
using UiPath.Studio.Shared.MVVM.Services;

namespace UiPath.Studio.Shared.Utilities
{
    public static class EventInvoker
    {
        /// <summary>
        /// Safe method of invoking subscribers to a specific event
        ///
        /// Theory of operation:
        /// In case one of the subscribers throws an exception, execution
        /// would be interrupted, leading to the subscriber attached behind
        /// failing to be triggered.
        /// 
        /// In this case, further subscribers are allowed to run, and since
        /// such a scenario may have unforeseen consequences, traces an
        /// error entry with the execptions contents.
        ///
        /// </summary>
        public static void SafeInvoke(this EventHandler eventHandler, object sender)
        {
            // GetInvocationList returns a snapshot, so subscribers added or removed during the
            // loop do not change this pass. A null event means no work.
            var receivers = eventHandler?.GetInvocationList();

            if (receivers == null || receivers.Length < 1)
                return;
            
            foreach (var receiver in receivers)
            {
                try
                {
                    // Each entry in an EventHandler's invocation list is itself an EventHandler,
                    // so this cast holds.
                    var eh = (EventHandler)receiver;
                    eh.Invoke(sender, EventArgs.Empty);
                }
                catch (Exception exception)
                {
                    Trace.TraceError(exception.ToString());
                }
            }
        }

        /// <summary>
        /// Same loop as the non-generic version. The caller's args are passed unchanged, so every
        /// subscriber receives the same instance.
        /// </summary>
        public static void SafeInvoke<TArgs>(this EventHandler<TArgs> eventHandler, object sender, TArgs args) where TArgs : EventArgs
        {
            var receivers = eventHandler?.GetInvocationList();

            if (receivers == null || receivers.Length < 1)
                return;
            
            foreach (var receiver in receivers)
            {
                try
                {
                    var eh = (EventHandler<TArgs>)receiver;
                    eh.Invoke(sender, args);
                }
                catch (Exception exception)
                {
                    Trace.TraceError(exception.ToString());
                }
            }
        }
        
        public static void SafeInvokeOnDispatcher(this EventHandler eventHandler, object sender, IDispatcherService dispatcherService)
        {
            // dispatcherService must not be null. A null event is allowed and does nothing.
            dispatcherService.Invoke(() => SafeInvoke(eventHandler, sender));
        }
        
        public static void SafeInvokeOnDispatcher<TArgs>(this EventHandler<TArgs> eventHandler, object sender, TArgs args, IDispatcherService dispatcherService) where TArgs : EventArgs
        {
            dispatcherService.Invoke(() => SafeInvoke(eventHandler, sender, args));
        }
    }
}
