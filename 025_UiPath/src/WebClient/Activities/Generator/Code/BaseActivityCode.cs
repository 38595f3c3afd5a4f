// Source template, not built into the library: the activities generator (ActivitiesGeneratorService)
// compiles it into every generated assembly, after the client code, so its usings stay inside the
// namespaces. It carries what the generated activities need of AsyncTaskCodeActivity.cs and
// Swagger/IRequest.cs, which the library builds.
namespace UiPath.WebClient.Activities.Generator.Code
{
    using System;
    using System.Activities;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// A workflow activity that runs an asynchronous Task that the activity's cancellation cancels.
    /// </summary>
    public abstract class AsyncTaskCodeActivity : AsyncCodeActivity
    {
        private CancellationTokenSource _cancellationTokenSource;

        protected abstract Task<Action<AsyncCodeActivityContext>> ExecuteAsync(AsyncCodeActivityContext context, CancellationToken cancellationToken);

        protected override void Cancel(AsyncCodeActivityContext context)
        {
            _cancellationTokenSource?.Cancel();
            base.Cancel(context);
        }

        protected override IAsyncResult BeginExecute(AsyncCodeActivityContext context, AsyncCallback callback, object state)
        {
            _cancellationTokenSource?.Dispose();
            _cancellationTokenSource = new CancellationTokenSource();
            var completion = new TaskCompletionSource<Action<AsyncCodeActivityContext>>(state);
            var cancellation = _cancellationTokenSource;
            ExecuteAsync(context, cancellation.Token).ContinueWith(t =>
            {
                if (t.IsFaulted)
                    completion.TrySetException(t.Exception.InnerException);
                else if (t.IsCanceled || cancellation.IsCancellationRequested)
                    completion.TrySetCanceled();
                else
                    completion.TrySetResult(t.Result);
                callback?.Invoke(completion.Task);
            });
            return completion.Task;
        }

        protected override void EndExecute(AsyncCodeActivityContext context, IAsyncResult result)
        {
            var task = (Task<Action<AsyncCodeActivityContext>>)result;
            if (task.IsFaulted)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(task.Exception.InnerException).Throw();
            else if (task.IsCanceled && context.IsCancellationRequested)
                context.MarkCanceled();
            else if (task.IsCanceled)
                task.GetAwaiter().GetResult();
            else
                task.Result?.Invoke(context);
        }
    }
}

namespace UiPath.WebClient.Activities.Generator.Swagger
{
    using System.Activities;

    public interface IRequest
    {
        void CacheMetadata(CodeActivityMetadata metadata);
    }
}
