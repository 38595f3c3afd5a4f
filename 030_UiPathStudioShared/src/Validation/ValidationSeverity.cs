/*
 * Severity levels in rising order: Info 0, Warning 1, Error 2.
 */
namespace UiPath.Studio.Shared.Validation
{
    public enum ValidationSeverity 
    {
        Info,
        Warning,
        Error
    }
}
