/*
 * Implements IE2ETracing without tracing: each delegate overload runs the caller's code
 * immediately with a null Activity, and the scope overload returns an E2EScopeNull.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace UiPath.Packaging.E2ETracing
{
    class E2ETracingNetFramework : IE2ETracing
    {
        /// <summary>
        /// Delegates must handle a null Activity, and their exceptions or returned tasks pass
        /// straight back to the caller.
        /// </summary>
        public void TraceActivity(string activityName, Action<Activity> action) => action(null);

        public T TraceActivity<T>(string activityName, Func<Activity, T> action) => action(null);

        public Task TraceActivity(string activityName, Func<Activity, Task> action) => action(null);

        public Task<T> TraceActivity<T>(string activityName, Func<Activity, Task<T>> action) => action(null);

        public IE2EScope TraceActivity(string activityName)
        {
            return new E2EScopeNull();
        }
    }
}
