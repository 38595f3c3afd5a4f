using System;

namespace UiPath.Studio.App.Validation;

public interface IAsyncValidation
{
    /// <summary>
    /// Occurs when the validation is finished
    /// </summary>
    event EventHandler<ValidationResult> OnValidationUpdated;
}
