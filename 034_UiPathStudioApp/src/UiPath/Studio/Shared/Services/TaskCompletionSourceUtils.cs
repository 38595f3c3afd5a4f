/*
 * Waits for a TaskCompletionSource's task within a time limit, traces the outcome, and returns the
 * result, the type's default value, or a TimeoutException when asked to throw.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using UiPath.Studio.Contracts.Utils;

namespace UiPath.Studio.Shared.Services
{
    public sealed class TaskCompletionSourceUtils : ITaskCompletionSourceUtils
    {
        public async Task<T> WaitWithTimeout<T>(TaskCompletionSource<T> tcs, int timeoutMs = 10000, [CallerMemberName] string operation = "", bool throwOnTimeout = false)
        {
            if (tcs == null)
            {
                return default(T);
            }
            // Whichever task finishes first ends the wait; on timeout the source stays pending,
            // and a later result is not seen here.
            await Task.WhenAny(tcs.Task, DelayFunc(timeoutMs));
            // IsCompleted is also true for a faulted or cancelled task, and reading Result then
            // throws.
            if (tcs.Task.IsCompleted)
            {
                Trace.WriteLine($"{operation}: barrier triggered with result: {tcs.Task.Result}");
                return tcs.Task.Result;
            }
            Trace.WriteLine($"{operation}: barrier timeout after {timeoutMs} ms");
            if (throwOnTimeout)
            {
                throw new TimeoutException(operation);
            }
            return default(T);
        }

        /// <summary>
        /// Code in the same assembly can replace this to change how the timeout wait is made.
        /// </summary>
        internal Func<int, Task> DelayFunc { get; set; } = ms => Task.Delay(ms);
    }
}
