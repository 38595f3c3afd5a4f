using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace UiPath.Shared
{
    /// <summary>
    /// An event handler that the raiser can await.
    /// </summary>
    public delegate Task AsyncEventHandler<in T>(object sender, T args);

    /// <summary>
    /// Raises async events one subscriber after another, in subscription order.
    /// </summary>
    public static class AsyncEventInvoker
    {
        /// <summary>
        /// The first subscriber that throws stops the rest, and the exception reaches the caller.
        /// </summary>
        public static async Task InvokeAsync<T>(this AsyncEventHandler<T> eventHandler, object sender, T args)
        {
            foreach (var receiver in eventHandler?.GetInvocationList().Cast<AsyncEventHandler<T>>() ?? Enumerable.Empty<AsyncEventHandler<T>>())
            {
                await receiver(sender, args);
            }
        }

        /// <summary>
        /// A subscriber that throws is traced and the others still run.
        /// </summary>
        public static async Task SafeInvokeAsync<T>(this AsyncEventHandler<T> eventHandler, object sender, T args)
        {
            foreach (var receiver in eventHandler?.GetInvocationList().Cast<AsyncEventHandler<T>>() ?? Enumerable.Empty<AsyncEventHandler<T>>())
            {
                try
                {
                    await receiver(sender, args);
                }
                catch (Exception exception)
                {
                    Trace.TraceError(exception.ToString());
                }
            }
        }
    }
}
