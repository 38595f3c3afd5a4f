using System;
using System.Activities;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;

namespace UiPath.WebClient.Activities.Generator.Code
{
    /// <summary>
    /// Held as a mutable field of the activity and called through that field. A copy would carry
    /// its own token state. Each execution owns one token source.
    /// </summary>
    internal struct AsyncTaskCodeActivityImplementation : IDisposable
    {
        private CancellationTokenSource _cancellationTokenSource;
        private bool _tokenDisposed;
        private bool _disposed;

        /// <summary>
        /// Cancel disposes the source, and _tokenDisposed stops a later Cancel or EndExecute from
        /// touching the disposed source again.
        /// </summary>
        public void Cancel()
        {
            // unblock subsequent calls (there isn't suppose to be any)
            if (_tokenDisposed)
                return;

            // complete the async task as cancelled
            if (_cancellationTokenSource != null)
                _cancellationTokenSource.Cancel();

            // dispose the cancellation token
            if (_cancellationTokenSource != null)
                _cancellationTokenSource.Dispose();

            _tokenDisposed = true;
        }

        public IAsyncResult BeginExecute(AsyncCodeActivityContext context, Func<AsyncCodeActivityContext, CancellationToken, Task<Action<AsyncCodeActivityContext>>> onExecute, AsyncCallback callback, object state)
        {
            // dispose the old cancelation token if needed
            if (!_tokenDisposed &&
                _cancellationTokenSource != null)
                _cancellationTokenSource.Dispose();

            // create a new token
            _cancellationTokenSource = new CancellationTokenSource();
            // BeginExecute replaces the field on the next run. The continuation uses the local
            // copy, because a lambda in a struct cannot reach the struct's fields.
            _tokenDisposed = false;

            // the completion source carries the activity state
            var taskCompletionSource = new TaskCompletionSource<Action<AsyncCodeActivityContext>>(state);

            // run the async task
            var task = onExecute(context, _cancellationTokenSource.Token);

            // the continuation captures the current cancellation token source
            var cancellationTokenSource = _cancellationTokenSource;

            // handle the completion of the cancellable task
            task.ContinueWith(t =>
            {
                if (t.IsFaulted)
                {
                    // Unwraps the AggregateException and keeps only its first inner exception.
                    taskCompletionSource.TrySetException(t.Exception.InnerException);
                }
                // handle a cancellation from the cancel method
                else if (t.IsCanceled ||
                         cancellationTokenSource.IsCancellationRequested)
                {
                    taskCompletionSource.TrySetCanceled();
                }
                else
                {
                    taskCompletionSource.TrySetResult(t.Result);
                }

                // The callback receives the same task that is returned as the IAsyncResult. That
                // task carries state as AsyncState.
                if (callback != null)
                    callback(taskCompletionSource.Task);
            });

            return taskCompletionSource.Task;
        }

        public void EndExecute(AsyncCodeActivityContext context, IAsyncResult result)
        {
            // This is the completion-source task returned from BeginExecute.
            var task = (Task<Action<AsyncCodeActivityContext>>)result;

            // rethrow the exception and maintain its original stack trace
            if (task.IsFaulted)
            {
                // Rethrows the inner exception with its original stack trace.
                ExceptionDispatchInfo.Capture(task.Exception.InnerException).Throw();
            }
            else if (task.IsCanceled)
            {
                if (context.IsCancellationRequested)
                    context.MarkCanceled();
                else
                    task.GetAwaiter().GetResult();
            }
            else if (task.Result != null)
                task.Result(context);

            // dispose the cancellation token
            if (!_tokenDisposed &&
                _cancellationTokenSource != null)
                _cancellationTokenSource.Dispose();

            _tokenDisposed = true;
        }

        public void Dispose()
        {
            if (_disposed)
                return;

            if (!_tokenDisposed)
            {
                if (_cancellationTokenSource != null)
                    _cancellationTokenSource.Dispose();
                _tokenDisposed = true;
            }

            _disposed = true;
        }
    }

    /// <summary>
    /// A workflow activity that allows you to cancel an asynchronous Task.
    /// </summary>
    public abstract class AsyncTaskCodeActivity : AsyncCodeActivity, IDisposable
    {
        /// <summary>
        /// Not readonly: calls on a readonly struct field would change a copy, and the token state
        /// would be lost.
        /// </summary>
        AsyncTaskCodeActivityImplementation _impl;
        bool _disposed;

        /// <summary>
        /// This method is akin to the <see cref="AsyncCodeActivity.Execute(AsyncCodeActivityContext, AsyncCallback, object)"/> method. There are two main differences:
        /// 1) await coninuations maintain the activity execution context.
        /// 2) The execution result of the activity is returned as an Action delegate that has access to the original activity context.
        /// It is up to the activity implementer if or when the parent activity context will actually be updated (set or resumeBookmark).
        /// </summary>
        /// <param name="cancellationToken">Cancelled when the activity is cancelled.</param>
        abstract protected Task<Action<AsyncCodeActivityContext>> ExecuteAsync(AsyncCodeActivityContext context, CancellationToken cancellationToken);

        /// <summary>
        /// When implementing this method from a sub-class, be sure to call this base method too.
        /// </summary>
        protected override void Cancel(AsyncCodeActivityContext context)
        {
            // Cancels the token before the base class handles the cancel.
            _impl.Cancel();

            base.Cancel(context);
        }

        protected override IAsyncResult BeginExecute(AsyncCodeActivityContext context, AsyncCallback callback, object state)
        {
            return _impl.BeginExecute(context, ExecuteAsync, callback, state);
        }

        protected override void EndExecute(AsyncCodeActivityContext context, IAsyncResult result)
        {
            _impl.EndExecute(context, result);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            _impl.Dispose();
            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
