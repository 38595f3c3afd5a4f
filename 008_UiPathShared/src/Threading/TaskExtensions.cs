using System;
using System.Threading.Tasks;

namespace UiPath.Shared.Threading
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Waits for the task and returns its result; a failure is thrown as itself, not wrapped.
        /// </summary>
        public static T GetResult<T>(this Task<T> task) => task.GetAwaiter().GetResult();

        /// <summary>
        /// Lets a task run on without being awaited; a failure is traced instead of lost.
        /// </summary>
        public static void TraceError(this Task task)
        {
            task?.ContinueWith(t => t.Exception?.Trace(), TaskContinuationOptions.OnlyOnFaulted);
        }
    }
}
