/*
 * Forwards subscriptions to the static, process-wide TaskScheduler.UnobservedTaskException event,
 * so handlers stay attached until removed.
 */
using System.Diagnostics.CodeAnalysis;
using UiPath.Studio.Contracts.Wrappers;

namespace UiPath.Studio.App.Wrappers;

[ExcludeFromCodeCoverage]
public sealed class TaskSchedulerWrapper : ITaskScheduler
{
    public event EventHandler<UnobservedTaskExceptionEventArgs> UnobservedTaskException
    {
        add => TaskScheduler.UnobservedTaskException += value;
        remove => TaskScheduler.UnobservedTaskException -= value;
    }
}
