/*
 * Enumerates the sessions a job can target, with Main as the zero default.
 */
namespace UiPath.Models;

public enum TargetSession
{
    Main,
    ChildSession,
    SecondaryDesktop,
}
