/*
 * Forwards delays and background runs to Task.Delay and Task.Run behind ITaskService. The token
 * defaults to none, so a call without one can't be cancelled.
 */
using System.Diagnostics.CodeAnalysis;
using UiPath.Studio.Contracts.Wrappers;

namespace UiPath.Studio.App.Wrappers;

[ExcludeFromCodeCoverage]
public sealed class TaskServiceWrapper : ITaskService
{
    public Task Delay(int millisecondsDelay, CancellationToken ct = default)
    {
        return Task.Delay(millisecondsDelay, ct);
    }

    public Task Delay(TimeSpan delay, CancellationToken ct = default)
    {
        return Task.Delay(delay, ct);
    }

    public Task Run(Func<Task> func, CancellationToken ct = default)
    {
        return Task.Run(func, ct);
    }
}
