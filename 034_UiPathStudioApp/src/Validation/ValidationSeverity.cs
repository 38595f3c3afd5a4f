namespace UiPath.Studio.App.Validation;

/// <summary>
/// Defines the severity of a validation result.
/// </summary>
public enum ValidationSeverity
{
    /// <summary>
    /// The message is informational only
    /// </summary>
    Info,

    /// <summary>
    /// The message is a warning
    /// </summary>
    Warning,

    /// <summary>
    /// The message is an error
    /// </summary>
    Error
}
