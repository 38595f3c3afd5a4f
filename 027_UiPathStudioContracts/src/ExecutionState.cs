/*
 * Possible states of an execution or debug session, including paused and suspended.
 */
namespace UiPath.Studio.Contracts
{
    public enum ExecutionState
    {
        NotAvailable,
        Available,
        Started,
        Running,
        Paused,
        Suspended,
        Ended,
        Stopping
    }
}
