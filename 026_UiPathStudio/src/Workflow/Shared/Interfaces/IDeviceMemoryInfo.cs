/*
 * Reports the amount of physical memory installed on the machine.
 */
namespace UiPath.Studio.Workflow.Shared.Interfaces;

public interface IDeviceMemoryInfo
{
    long GetPhysicallyInstalledSystemMemory();
}
