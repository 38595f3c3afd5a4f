using System;

namespace UiPath.Studio.Shared.Validation
{
    /// <summary>
    /// Represents an async Validator (for lack of a better word)
    /// </summary>
    public interface IAsyncValidation
    {
        /// <summary>
        /// Event raised after the async operation has updated one or more DisplayErrors
        /// </summary>
        event EventHandler<ValidationResult> OnValidationUpdated;
    }
}
