using System;
using System.Threading;
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts.Wrappers
{
    /// <summary>
    /// Wraps Task-related static methods.
    /// </summary>
    public interface ITaskService
    {
        /// <summary>Creates a task that completes after a specified time interval.</summary>
        /// <returns>A task that represents the time delay.</returns>
        /// <param name="ct">A cancellation token that can be used to cancel the task.</param>
        /// <param name="millisecondsDelay">The number of milliseconds to wait before completing the returned task, or System.Threading.Timeout.Infinite (-1) to wait indefinitely.</param>
        Task Delay(int millisecondsDelay, CancellationToken ct = default);

        /// <summary>Creates a task that completes after a specified time interval.</summary>
        /// <returns>A task that represents the time delay.</returns>
        /// <param name="ct">A cancellation token that can be used to cancel the task.</param>
        /// <param name="delay">The time span to wait before completing the returned task, or System.Threading.Timeout.InfiniteTimeSpan to wait indefinitely.</param>
        Task Delay(TimeSpan delay, CancellationToken ct = default);

        /// <summary>
        /// Queues the specified work to run on the ThreadPool and returns a Task handle for that work.
        /// </summary>
        Task Run(Func<Task> func, CancellationToken ct = default);
    }
}
