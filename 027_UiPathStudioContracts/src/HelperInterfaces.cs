/*
 * Busy-state arguments, where only Status is required, and an extension that reports the project
 * as busy when a scope tagged "Project" exists.
 */
using System.Threading;

namespace UiPath.Studio.Contracts;

public sealed record BusyArgs(string Status,
    BusyMode? Mode = null,
    string UiElementName = null,
    string[] Tags = null,
    CancellationTokenSource CancellationSource = null,
    bool? ForceHideCancellation = null);

public static class BusyServiceExtensions
{
    public static bool IsProjectBusy(this IBusyService busyService) =>
        busyService.HasScopeWithTag("Project");
}
