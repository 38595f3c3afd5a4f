/*
 * Creates wrapped processes from start info without starting them, logging the file name and
 * arguments each time. It also checks whether a process with a given name is running.
 */
using System.Diagnostics;
using UiPath.DriverExtensions.Services.Interfaces;

namespace UiPath.DriverExtensions.Services
{
    internal class ProcessService : IProcessService
    {
        private IDriverExtensionsLogger _logger;

        public ProcessService(IDriverExtensionsLogger logger)
        {
            _logger = logger;
        }
        public IProcess Create(ProcessStartInfo startInfo)
        {
            _logger.Log($"ProcessService.Create fileName: {startInfo.FileName}, arguments: {startInfo.Arguments}");
            return new ProcessWrapper(new Process { StartInfo = startInfo });
        }

        public bool IsProcessRunning(string processName)
        {
            var processes = UiPath.Portable.Shared.ProcessTools.FindByName(processName);
            // True when the name lookup returns at least one process.
            return processes.Count != 0;
        }
    }
}
