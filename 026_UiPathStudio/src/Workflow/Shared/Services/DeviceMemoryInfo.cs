using System;
using UiPath.Studio.Workflow.Shared.Interfaces;

namespace UiPath.Studio.Workflow.Shared.Services;

public sealed class DeviceMemoryInfo : IDeviceMemoryInfo
{
    /// <summary>
    /// In kilobytes: the memory the runtime sees installed (or the limit this process is given).
    /// </summary>
    public long GetPhysicallyInstalledSystemMemory() => GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / 1024;
}
