/*
 * Creates processes from start info and checks by name whether one is running.
 */
using System.Diagnostics;

namespace UiPath.DriverExtensions.Services.Interfaces
{
    public interface IProcessService
    {
        IProcess Create(ProcessStartInfo startInfo);

        bool IsProcessRunning(string processName);
    }
}
