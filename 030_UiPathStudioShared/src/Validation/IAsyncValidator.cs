using System;
using System.Threading.Tasks;

namespace UiPath.Studio.Shared.Validation
{
    /// <summary>
    /// An async operation that receives a Validation rule, and produces a <see cref="ViewModelBase.Error"/> on the target 
    /// (designated as the first object in the ValidationRule property values)
    /// </summary>
    public interface IAsyncValidator : IAsyncValidation
    {
        /// <summary>
        /// Returns the task associated with the async Operation
        /// </summary>
        Task Task { get; }

        /// <summary>
        /// Begins validating the <see cref="ValidationRule"/>, and returns an initialization ValidationResult
        /// </summary>
        ValidationResult BeginValidateAsync(Func<ValidationResult> rule);

        /// <summary>
        /// Cancels further raising of events, but the Task could still result in <see cref="IAsyncValidation.OnValidationUpdated"/> results 
        /// for processes that have already completed.
        /// <br/>
        /// The Task associated with this object will throw a TaskCanceledException on <see cref="Task"/>.Wait() or await <see cref="Task"/>, after this method has been called.
        /// </summary>
        void Cancel();
    }
}
