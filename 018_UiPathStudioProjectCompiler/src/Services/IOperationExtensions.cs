/*
 * Ends and then disposes a telemetry operation in one call.
 */
using TelemetryClient.Contracts;
using UiPath.Studio.Analytics.Helpers;

namespace UiPath.Studio.ProjectCompiler.Services;

internal static class IOperationExtensions
{
    public static void SendAndDispose(this IOperation operation)
    {
        // A null operation is a no-op, so callers need no null check.
        if (operation == null)
        {
            return;
        }

        operation.End();
        operation.Dispose();
    }
}
