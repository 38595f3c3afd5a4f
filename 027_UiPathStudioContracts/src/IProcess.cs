/*
 * Mirrors a System.Diagnostics.Process behind an interface, exposing the inner Process itself
 * along with its standard streams, output, error and exit events, memory figures and start, stop
 * and wait calls.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts
{
    public interface IProcess : IDisposable
    {
        event DataReceivedEventHandler ErrorDataReceived;

        event EventHandler Exited;

        event DataReceivedEventHandler OutputDataReceived;

        bool EnableRaisingEvents { get; set; }

        int ExitCode { get; }

        bool HasExited { get; }

        int Id { get; }

        Process InnerProcess { get; }

        IntPtr MainWindowHandle { get; }

        bool Responding { get; }

        long WorkingSet64 { get; }
        
        long PrivateMemorySize64 { get; }

        StreamReader StandardError { get; }

        StreamWriter StandardInput { get; }

        StreamReader StandardOutput { get; }

        ProcessStartInfo StartInfo { get; set; }

        void BeginErrorReadLine();

        void BeginOutputReadLine();

        void CloseMainWindow();

        void Kill();

        void Refresh();

        bool Start();

        /// <summary>
        /// The timeout defaults to -1, the value .NET uses for an infinite wait.
        /// </summary>
        bool WaitForExit(int miliseconds = -1);

        string MainModuleFileName { get; }

        /// <summary>
        /// Defaults to int.MaxValue milliseconds when no timeout is passed.
        /// </summary>
        void WaitForInputIdle(int miliseconds = int.MaxValue);

        /// <summary>
        /// Async alternative taking a TimeSpan timeout and returning a bool.
        /// </summary>
        Task<bool> WaitForMainWindowHandle(TimeSpan timeout);
    }
}
