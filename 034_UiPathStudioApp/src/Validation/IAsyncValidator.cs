using System;
using System.Threading.Tasks;

namespace UiPath.Studio.App.Validation;

public interface IAsyncValidator : IAsyncValidation, IDisposable
{
    /// <summary>
    /// Gets the running task
    /// </summary>
    Task Task { get; }

    /// <summary>
    /// Starts the async validation
    /// </summary>
    ValidationResult BeginValidateAsync(Func<ValidationResult> rule);

    /// <summary>
    /// Starts the async validation
    /// </summary>
    ValidationResult BeginValidateAsync(Func<Task<ValidationResult>> rule);

    /// <summary>
    /// Stops the task
    /// </summary>
    public void Cancel();
}
