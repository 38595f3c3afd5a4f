/*
 * Thin adapter that exposes System.Diagnostics.Process through the IProcess contract. Events,
 * properties and methods pass straight to the wrapped process, which is also exposed as
 * InnerProcess. The one added behavior is WaitForMainWindowHandle, which polls until the process
 * reports a main window. Disposing the wrapper disposes the process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.App.Processes
{
    public sealed class ProcessWrapper : IProcess
    {
        private readonly Process _process;

        public ProcessWrapper(Process process)
        {
            _process = process ?? throw new ArgumentNullException(nameof(process));
        }

        /// <summary>
        /// Handlers are attached to the inner process itself. Process raises Exited only when
        /// EnableRaisingEvents is true, and raises the data events only after the matching
        /// BeginErrorReadLine or BeginOutputReadLine call.
        /// </summary>
        public event DataReceivedEventHandler ErrorDataReceived
        {
            add => _process.ErrorDataReceived += value;
            remove => _process.ErrorDataReceived -= value;
        }
        public event EventHandler Exited
        {
            add => _process.Exited += value;
            remove => _process.Exited -= value;
        }
        public event DataReceivedEventHandler OutputDataReceived
        {
            add => _process.OutputDataReceived += value;
            remove => _process.OutputDataReceived -= value;
        }

        public bool EnableRaisingEvents
        {
            get => _process.EnableRaisingEvents;
            set => _process.EnableRaisingEvents = value;
        }

        public int ExitCode => _process.ExitCode;

        public bool HasExited => _process.HasExited;

        public int Id => _process.Id;

        public Process InnerProcess => _process;

        public IntPtr MainWindowHandle => _process.MainWindowHandle;

        public long WorkingSet64 => _process.WorkingSet64;

        public long PrivateMemorySize64 => _process.PrivateMemorySize64;

        public bool Responding => _process.Responding;

        public StreamReader StandardError => _process.StandardError;

        public StreamWriter StandardInput => _process.StandardInput;

        public StreamReader StandardOutput => _process.StandardOutput;

        public ProcessStartInfo StartInfo
        {
            get => _process.StartInfo;
            set => _process.StartInfo = value;
        }

        /// <summary>
        /// MainModule is read on every access, and Process allows this only for a running process
        /// it can access.
        /// </summary>
        public string MainModuleFileName => _process.MainModule.FileName;

        public void Dispose()
        {
            _process.Dispose();
        }

        public void BeginErrorReadLine()
        {
            _process.BeginErrorReadLine();
        }

        public void BeginOutputReadLine()
        {
            _process.BeginOutputReadLine();
        }

        public void CloseMainWindow()
        {
            _process.CloseMainWindow();
        }

        public void Kill()
        {
            _process.Kill();
        }

        public void Refresh()
        {
            _process.Refresh();
        }

        public bool Start()
        {
            return _process.Start();
        }

        /// <summary>
        /// A value of -1 waits without limit, as Process.WaitForExit treats it. The method returns
        /// false if the timeout passes before the process exits.
        /// </summary>
        public bool WaitForExit(int miliseconds = -1)
        {
            return _process.WaitForExit(miliseconds);
        }

        public Task WaitForExitAsync(CancellationToken ct = default)
        {
            return _process.WaitForExitAsync(ct);
        }

        /// <summary>
        /// The default of int.MaxValue makes the wait effectively unbounded; Process throws if the
        /// process has no graphical interface.
        /// </summary>
        public void WaitForInputIdle(int miliseconds = int.MaxValue)
        {
            _process.WaitForInputIdle(miliseconds);
        }

        /// <summary>
        /// Refresh runs before each check because Process caches MainWindowHandle. The timeout is
        /// checked before each poll, and polls are about 50 ms apart. With a 200 ms timeout that
        /// gives roughly five checks, at about 0, 50, 100, 150 and 200 ms, before returning false.
        /// A zero timeout usually still gets one check. The delay is awaited, so the caller's
        /// thread is not blocked between polls.
        /// </summary>
        public async Task<bool> WaitForMainWindowHandle(TimeSpan timeout)
        {
            var sw = new Stopwatch();
            sw.Start();

            while (sw.ElapsedMilliseconds <= timeout.TotalMilliseconds)
            {
                _process.Refresh();

                if (_process.MainWindowHandle == IntPtr.Zero)
                {
                    await Task.Delay(50);
                }
                else
                {
                    return true;
                }
            }

            return false;
        }
    }
}
