/*
 * Pairs a HostVisual with the thread that renders into it, and stops that thread on disposal.
 */
using System;
using System.Threading;
using System.Windows.Media;
using System.Windows.Threading;
using UiPath.Shared;

namespace UiPath.Studio.Shared.Controls.Threading
{
    public class VisualThreadInfo : IDisposable
    {
        public VisualThreadInfo(HostVisual visual, Thread thread)
        {
            Visual = visual
                ?? throw new ArgumentNullException(nameof(visual));

            Thread = thread
                ?? throw new ArgumentNullException(nameof(thread));
        }

        public HostVisual Visual { get; }

        public Thread Thread { get; private set; }

        public void Dispose()
        {
            try
            {
                var thread = Thread;
                if (thread is not null)
                {
                    // Shutting down the thread's dispatcher ends its message loop. Abort is used
                    // only when the thread has no dispatcher, and any exception is traced instead
                    // of thrown.
                    var dispatcher = Dispatcher.FromThread(thread);
                    if (dispatcher is not null)
                    {
                        dispatcher.InvokeShutdown();
                    }
                    else
                    {
                        thread.Abort();
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Trace(nameof(Dispose));
            }

            // Cleared even after a failure, so a second Dispose does nothing.
            Thread = null;
        }
    }
}
