/*
 * Fills the loading-form role by running the action at once and returning its task. The progress
 * callback it passes discards both arguments, and the title, cancellation source, flags and cancel
 * callback are ignored. Suppress returns DisposableAction.Empty, so callers still get something to
 * dispose.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Studio.App.Dispose;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.App.Desktop.NoOpImplementations;

public sealed class NoOpLoadingFormService : ILoadingFormService
{
    public Task<TResult> ShowLoadingForm<TResult>(string title, Func<ProgressChangedDelegate, Task<TResult>> executeAction, CancellationTokenSource cancellationTokenSource, bool requiresProgressUpdates, bool isCancellable = true)
    {
        return executeAction((_,__) => { });
    }

    public Task<TResult> ShowLoadingForm<TResult>(string title, Func<ProgressChangedDelegate,Task<TResult>> executeAction, bool requiresProgressUpdates, Action onCancel = null)
    {
        return executeAction((_,__) => { });
    }

    public IDisposable Suppress()
    {
        return DisposableAction.Empty;
    }
}
