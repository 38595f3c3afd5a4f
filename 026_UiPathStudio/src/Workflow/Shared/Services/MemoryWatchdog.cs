using System;
using System.Diagnostics;
using UiPath.Studio.Workflow.Shared.Interfaces;

namespace UiPath.Studio.Workflow.Shared.Services;

public sealed class MemoryWatchdog : IMemoryWatchdog
{
    /// <summary>
    /// The share of the installed memory above which a process uses too much.
    /// </summary>
    private const double MaxMemoryShare = 0.5;

    private readonly IDeviceMemoryInfo _deviceMemoryInfo;

    public MemoryWatchdog(IDeviceMemoryInfo deviceMemoryInfo)
    {
        _deviceMemoryInfo = deviceMemoryInfo;
    }

    public bool IsMemoryUseTooLarge(Process process)
    {
        process.Refresh();
        return process.PrivateMemorySize64 / 1024 > _deviceMemoryInfo.GetPhysicallyInstalledSystemMemory() * MaxMemoryShare;
    }

    /// <summary>
    /// Collects when the process uses too much memory; true when it did.
    /// </summary>
    public bool InvokeGcIfNeeded(Process process)
    {
        if (!IsMemoryUseTooLarge(process))
        {
            return false;
        }

        GC.Collect();
        GC.WaitForPendingFinalizers();
        GC.Collect();
        return true;
    }
}
