/*
 * Exposes a process through a disposable interface: start it, write to its input, read its output,
 * wait for it, then read its exit code.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace UiPath.DriverExtensions.Services.Interfaces
{
    public interface IProcess : IDisposable
    {
        int ExitCode { get; }

        StreamReader StandardOutput { get; }

        StreamWriter StandardInput { get; }

        ProcessStartInfo StartInfo { get; }

        void Start();

        void WaitForExit();
    }
}
