/*
 * Adds a null-tolerant check for whether a queued dispatcher operation has yet to finish.
 */
using System.Windows.Threading;

namespace System.Activities.Presentation;

internal static class DispatcherHelpers
{
    public static bool IsPending(this DispatcherOperation operation)
    {
        if (operation is not null)
        {
            DispatcherOperationStatus status = operation.Status;
            // Pending and Executing count as unfinished; a null operation counts as finished.
            return status is not DispatcherOperationStatus.Completed
                && status is not DispatcherOperationStatus.Aborted;
        }

        return false;
    }
}
