/*
 * Adapts a Process to IProcess by forwarding each member to it.
 */
using System.Diagnostics;
using System.IO;
using UiPath.DriverExtensions.Services.Interfaces;

namespace UiPath.DriverExtensions.Services
{
    internal class ProcessWrapper : IProcess
    {
        private readonly Process _process;

        public ProcessWrapper(Process process) => _process = process;
        /// <summary>
        /// A null process reports exit code 0 and turns Start, WaitForExit and Dispose into no-ops,
        /// while the stream and StartInfo getters throw.
        /// </summary>
        public int ExitCode => _process?.ExitCode ?? 0;
        public StreamReader StandardOutput => _process.StandardOutput;
        public StreamWriter StandardInput => _process.StandardInput;
        public ProcessStartInfo StartInfo => _process.StartInfo;

        public void Dispose() => _process?.Dispose();
        public void Start() => _process?.Start();
        public void WaitForExit() => _process?.WaitForExit();
    }
}
