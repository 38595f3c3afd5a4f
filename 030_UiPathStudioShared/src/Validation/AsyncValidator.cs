/*
 * Runs a validation rule in the background and reports its result through an event raised via the
 * dispatcher service. Each BeginValidateAsync call cancels the previous run first. Every run is
 * queued on one exclusive scheduler, so two runs of the same validator never execute at the same
 * time.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

using UiPath.Studio.Shared.MVVM.Services;

namespace UiPath.Studio.Shared.Validation
{
    public class AsyncValidator : IAsyncValidator
    {
        private readonly IDispatcherService _dispatcherService;
        private CancellationTokenSource _ctx;
        /// <summary>
        /// This is the exclusive half of a scheduler pair, so tasks queued here run one after
        /// another.
        /// </summary>
        private readonly TaskScheduler _serializingScheduler = new ConcurrentExclusiveSchedulerPair().ExclusiveScheduler;
        public Task Task { get; private set; } = Task.CompletedTask;

        public event EventHandler<ValidationResult> OnValidationUpdated;

        public AsyncValidator(IDispatcherService dispatcherService)
        {
            _dispatcherService = dispatcherService;
        }

        public ValidationResult BeginValidateAsync(Func<ValidationResult> rule)
        {
            Cancel();
            _ctx = new CancellationTokenSource();
            var token = _ctx.Token;
            Task = Task.Factory.StartNew(() =>
                {
                    // The token is checked before the rule, after it and again inside the
                    // dispatcher call. A run superseded at any of these points raises no event,
                    // even if its rule already finished.
                    if (token.IsCancellationRequested)
                        return;

                    ValidationResult ret = null;
                    try
                    {
                        ret = rule.Invoke();
                    }
                    catch (Exception ex)
                    {
                        Trace.TraceError(ex.ToString());
                        return;
                    }

                    if (token.IsCancellationRequested)
                        return;

                    _dispatcherService.Invoke(
                        () =>
                        {
                            if (token.IsCancellationRequested)
                                return;

                            OnValidationUpdated?.Invoke(this, ret);
                        });
                }, token, TaskCreationOptions.None, _serializingScheduler);
            // Callers get an in-progress result at once; the real outcome arrives later through
            // OnValidationUpdated.
            return new ValidationResult(ValidationStatus.InProgress, string.Empty, ValidationSeverity.Error);
        }

        public void Cancel()
        {
            _ctx?.Cancel();
            _ctx?.Dispose();
            // Nulling the source makes repeated Cancel calls do nothing.
            _ctx = null;
        }
    }
}
