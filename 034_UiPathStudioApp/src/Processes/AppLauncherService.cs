using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Abstractions;
using System.Text;
using System.Threading.Tasks;
using UiPath.Shared.Extensions;
using UiPath.Studio.Contracts;
using UiPath.Studio.Shared.Interfaces;

namespace UiPath.Studio.App.Processes
{
    public sealed class AppLauncherService : IAppLauncherService
    {
        private readonly IFileSystem _fileSystem;
        private readonly IProcessService _processService;

        public AppLauncherService(IFileSystem fileSystem, IProcessService processService)
        {
            _fileSystem = fileSystem;
            _processService = processService;
        }

        /// <summary>
        /// Runs a command hidden with UTF-8 redirected output and returns its exit code with
        /// stdout, or stderr when stdout is empty.
        /// </summary>
        public Task<(int, string)> ExecuteCommand(string fileName, string arguments = null, IEnumerable<(string Name, string Value)> env = null)
        {
            Trace.TraceInformation("Execute command " + fileName + " " + arguments);

            // Task.Run keeps the blocking wait off the caller's thread.
            return Task.Run(async () =>
            {
                var startInfo = new ProcessStartInfo(fileName, arguments)
                {
                    CreateNoWindow = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    UseShellExecute = false,
                    StandardOutputEncoding = Encoding.UTF8,
                    StandardErrorEncoding = Encoding.UTF8
                };

                // Duplicate names throw here, since the variables collection rejects a key already
                // present.
                env?.ForEach(p => startInfo.EnvironmentVariables.Add(p.Name, p.Value));
                var output = new StringBuilder();
                var outputErr = new StringBuilder();
                using var process = _processService.Create();
                process.StartInfo = startInfo;
                try
                {
                    process.OutputDataReceived += outputReceived;
                    process.ErrorDataReceived += errorReceived;
                    process.Start();
                    // Both streams are read asynchronously so a full pipe buffer cannot stall the
                    // child while it is waited on.
                    process.BeginOutputReadLine();
                    process.BeginErrorReadLine();
                    // The parameterless wait also returns only after the redirected streams reach
                    // end of file, so both builders are complete below.
                    process.WaitForExit();
                }
                finally
                {
                    // Handlers are detached even when Start throws, so the process object holds no
                    // reference to these builders.
                    process.OutputDataReceived -= outputReceived;
                    process.ErrorDataReceived -= errorReceived;
                }
                // Negative exit codes are not traced as errors; only positive ones are.
                if (process.ExitCode > 0)
                {
                    Trace.TraceError($"Command {arguments} exited with code: {process.ExitCode}; Output: {output}");
                }
                return (process.ExitCode, output.Length > 0 ? output.ToString() : outputErr.ToString());

                // Null marks end of stream and empty lines are dropped, so blank lines never reach
                // the result.
                void outputReceived(object sender, DataReceivedEventArgs e)
                {
                    if (!string.IsNullOrEmpty(e.Data))
                    {
                        output.AppendLine(e.Data);
                    }
                }
                void errorReceived(object sender, DataReceivedEventArgs e)
                {
                    if (!string.IsNullOrEmpty(e.Data))
                    {
                        outputErr.AppendLine(e.Data);
                    }
                }
            });
        }

        /// <summary>
        /// Launches a specified process and waits for it to finish
        /// </summary>
        /// <param name="fileName">The name of the application file which has full path</param>
        /// <param name="arguments">The command-line arguments to use when starting the application.</param>
        /// <param name="createNoWindow">Launch with opened window or not</param>
        /// <returns>True if process starts and finishes succesfully, false - otherwise</returns>
        public async Task<bool> LaunchAndWaitChildProcess(string fileName, string arguments = null, bool createNoWindow = true)
        {
            Trace.TraceInformation("Execute command " + fileName + " " + arguments);
            if (string.IsNullOrWhiteSpace(fileName))
            {
                return false;
            }

            // Starting and waiting both happen on a pool thread; the returned task completes with
            // the result.
            return await Task.Run(() =>
            {

                using var process = _processService.Create();

                var startInfo = new ProcessStartInfo
                {
                    FileName = fileName,
                    UseShellExecute = false,
                    CreateNoWindow = createNoWindow
                };

                // Blank arguments leave Arguments at its default instead of setting whitespace.
                if (!string.IsNullOrWhiteSpace(arguments))
                {
                    startInfo.Arguments = arguments;
                }

                process.StartInfo = startInfo;

                try
                {
                    if (!process.Start())
                        return false;

                    process.WaitForExit();
                    // Only exit code 0 counts as success.
                    return process.ExitCode == 0;
                }
                catch (System.Exception ex)
                {
                    // Any failure to start or wait is traced before returning false.
                    Trace.TraceError($"Command {fileName} failed: {ex.Message}");
                    return false;
                }
            });
        }

        /// <summary>
        /// Launches a specified process in the specified directory with argument.
        /// </summary>
        /// <param name="appName">The name of the application file. This can be any file type for which the current user has a verb associated, such as .txt files, .exe files, and .bat files</param>
        /// <param name="appPath">The directory containing the application to start.</param>
        /// <param name="arguments">The command-line arguments to use when starting the application.</param>
        /// <returns>True if process starts successfully, false - otherwise</returns>
        public bool LaunchApplication(string appName, string appPath, string arguments = null)
        {
            // Check parameters
            if (string.IsNullOrWhiteSpace(appName) || string.IsNullOrWhiteSpace(appPath))
            {
                return false;
            }

            // Shell execution is turned off, so the combined path must name something directly
            // executable.
            string appFullPath = _fileSystem.Path.Combine(appPath, appName);

            return LaunchProcess(appFullPath, false, arguments);
        }

        /// <summary>
        /// Launches a specified process that can start another process
        /// </summary>
        /// <param name="fileName">The name of the application file which has full path</param>
        /// <param name="useShellExecute">Indicates whether the operating system shell is used to start the process</param>
        /// <param name="arguments">The command-line arguments to use when starting the application.</param>
        /// <returns>True if process starts successfully, false - otherwise</returns>
        public bool LaunchProcess(string fileName, bool useShellExecute = true, string arguments = null)
        {
            Trace.TraceInformation("Execute command " + fileName + " " + arguments);
            // Disposing only frees the local handle; the started process keeps running.
            using var process = _processService.Create();

            var startInfo = new ProcessStartInfo
            {
                FileName = fileName,
                UseShellExecute = useShellExecute,
            };

            if (!string.IsNullOrWhiteSpace(arguments))
            {
                startInfo.Arguments = arguments;
            }

            process.StartInfo = startInfo;
            // May return false when shell execution reuses an existing process instead of starting
            // one.
            return process.Start();
        }
    }
}
