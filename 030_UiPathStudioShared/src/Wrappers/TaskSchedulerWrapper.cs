/*
 * Exposes the process-wide TaskScheduler.UnobservedTaskException event through ITaskScheduler.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace UiPath.Studio.Shared.Wrappers
{
    [ExcludeFromCodeCoverage]
    public class TaskSchedulerWrapper : ITaskScheduler
    {
        /// <summary>
        /// The wrapper holds no state. Any instance adds to or removes from the same static event.
        /// </summary>
        public event EventHandler<UnobservedTaskExceptionEventArgs> UnobservedTaskException
        {
            add => TaskScheduler.UnobservedTaskException += value;
            remove => TaskScheduler.UnobservedTaskException -= value;
        }
    }
}
