/*
 * Starts a background STA thread that connects a presentation source to a new HostVisual, builds a
 * visual with the supplied function and runs that thread's dispatcher loop. Create blocks until
 * the source is connected, then returns the HostVisual together with the thread.
 */
using System;
using System.Threading;
using System.Windows.Media;
using System.Windows.Threading;
using UiPath.Shared;

namespace UiPath.Studio.Shared.Controls.Threading
{
    public static class VisualOnSeparateThreadFactory
    {
        private static readonly AutoResetEvent s_autoResetEvent = new(false);

        public static VisualThreadInfo Create(Func<Visual> visualCreatorFunc)
        {
            var hostVisual = new HostVisual();
            var workerThread = new Thread(WorkerThreadStart)
            {
                IsBackground = true
            };
            workerThread.SetApartmentState(ApartmentState.STA);
            workerThread.Start(new object[] { hostVisual, visualCreatorFunc });
            // Waits only until the presentation source exists. The visual creator may still be
            // running when Create returns.
            s_autoResetEvent.WaitOne();
            return new VisualThreadInfo(hostVisual, workerThread);
        }

        private static void WorkerThreadStart(object obj)
        {
            VisualTargetPresentationSource source = null;

            try
            {
                var parms = (object[])obj;
                source = new VisualTargetPresentationSource((HostVisual)parms[0]);
                s_autoResetEvent.Set();
                // The creator runs on the worker thread, so the visual belongs to that thread's
                // dispatcher.
                var visual = ((Func<Visual>)parms[1]).Invoke();
                source.RootVisual = visual;

                // Pumps messages until this dispatcher is shut down. The source is then disposed
                // in the finally block, and any exception is traced.
                Dispatcher.Run();
            }
            catch (Exception ex)
            {
                ex.Trace();
            }
            finally
            {
                source?.Dispose();
            }
        }
    }
}
