/*
 * Checks a process's memory use and can trigger a garbage collection when needed.
 */
using System.Diagnostics;

namespace UiPath.Studio.Workflow.Shared.Interfaces;

public interface IMemoryWatchdog
{
    bool InvokeGcIfNeeded(Process process);

    bool IsMemoryUseTooLarge(Process process);
}
