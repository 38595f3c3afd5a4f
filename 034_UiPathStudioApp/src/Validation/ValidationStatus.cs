namespace UiPath.Studio.App.Validation;

/// <summary>
/// Defines the status of a validation
/// </summary>
public enum ValidationStatus
{
    /// <summary>
    /// Validation Not-set
    /// </summary>
    Unset,

    /// <summary>
    /// Internal validation error
    /// </summary>
    InternalError,

    /// <summary>
    /// Valid
    /// </summary>
    Valid,

    /// <summary>
    /// Invalid
    /// </summary>
    Invalid,

    /// <summary>
    /// InProgress
    /// </summary>
    InProgress
}
