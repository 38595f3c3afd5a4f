/*
 * Shows a titled loading form while an async action runs and returns that action's result; the
 * action receives a ProgressChangedDelegate for reporting progress. Suppress returns an
 * IDisposable.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts
{
    public interface ILoadingFormService
    {
        /// <summary>
        /// This overload takes the caller's own cancellation token source and a cancellable flag
        /// that defaults to true.
        /// </summary>
        Task<TResult> ShowLoadingForm<TResult>(
            string title,
            Func<ProgressChangedDelegate, Task<TResult>> executeAction,
            CancellationTokenSource cancellationTokenSource,
            bool requiresProgressUpdates,
            bool isCancellable = true);

        /// <summary>
        /// This overload takes no token source, only an optional cancel callback that defaults to
        /// null.
        /// </summary>
        Task<TResult> ShowLoadingForm<TResult>(
            string title,
            Func<ProgressChangedDelegate, Task<TResult>> executeAction,
            bool requiresProgressUpdates,
            Action onCancel = null);

        IDisposable Suppress();
    }
}
