/*
 * Telemetry categories for exceptions: Default is 0 and Secondary is 1.
 */
namespace UiPath.Studio.Contracts
{
    public enum ExceptionTelemetryCategory
    {
        Default = 0,      
        Secondary = 1,
    }
}
