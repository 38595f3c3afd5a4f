/*
 * Reasons a close can report: either Cancelled or Executing.
 */
namespace UiPath.Studio.Contracts
{
    public enum CloseReason
    {
        Cancelled,
        Executing
    }
}
