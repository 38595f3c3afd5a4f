/*
 * Log severities in ascending order, from Debug at 0 to Error at 3.
 */
namespace UiPath.Studio.Shared.Logging
{
    public enum Level
    {
        Debug,
        Info,
        Warning,
        Error
    }
}
