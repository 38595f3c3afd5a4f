/*
 * Runs the external activity compiler as a child process to build a project library, and deletes
 * the built DLLs on request. CompileAsync first has GetArguments write a JSON options file to the
 * temp folder, then finds the compiler executable beside the running assembly and starts it with
 * redirected UTF-8 output. A CompilerProcessExecutionContext turns the compiler's output lines
 * into log entries and progress callbacks, while RunProcessAsync completes when the process raises
 * Exited. Cancellation kills the process and marks the context, and that mark is reported as an
 * error once the process has exited. GetOutputFolder and GetLibraryName feed both the options and
 * CleanUp, so cleanup targets the same folder and name the compiler writes to.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using UiPath.Activities.Contracts;
using UiPath.Project;
using UiPath.Project.ProjectData;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Logs;
using UiPath.Studio.Contracts.Profile;
using UiPath.Studio.ProjectPackager.Compiler.Models;
using UiPath.Studio.ProjectPackager.Publish.Models;

namespace UiPath.Studio.ProjectPackager.Compiler.Services
{
    public class ActivityCompilerService : IActivityCompilerService
    {
        private readonly IFileSystem _fileSystem;
        private readonly IProfile _profile;
        private readonly IOutputLoggerService _outputLogger;

        /// <summary>
        /// File name of the compiler executable, looked up only in the folder holding the executing
        /// assembly.
        /// </summary>
        private const string CompilerExecutable = "UiPath.ActivityCompiler.CommandLine.exe";

        public ActivityCompilerService(IProfile profile, IFileSystem fileSystem, IOutputLoggerService outputLogger)
        {
            _profile = profile;
            _fileSystem = fileSystem;
            _outputLogger = outputLogger;
        }

        /// <summary>
        /// Compile the project using activity compiler command line application
        /// </summary>
        /// <param name="project">The project to compile</param>
        /// <param name="referencedAssemblies">The project dependencies</param>
        /// <param name="publishSettings">The publish settings to use for compilation.</param>
        /// <param name="onProgressChanged">Callback invoked when compilation progress changes</param>
        /// <param name="cancellationToken">Cancellation token</param>
        public async Task<int> CompileAsync(IWorkflowProject project, IEnumerable<string> referencedAssemblies, ProjectPublishSettings publishSettings, Action<double?> onProgressChanged, CancellationToken cancellationToken)
        {
            // Arguments are built first because building them writes the options file; the path
            // embedded in them is used later to delete that file.
            var arguments = GetArguments(project, referencedAssemblies, publishSettings);
            // leave the activity compiler deal with project relative paths
            var directory = _fileSystem.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var file = _fileSystem.Path.Combine(directory, CompilerExecutable);

            // A missing executable raises CompilerNotFoundException before any process is created.
            if (!_fileSystem.File.Exists(file))
                throw new CompilerNotFoundException();

            // .NET requires UseShellExecute to be false when streams are redirected, and
            // redirection is needed for the asynchronous line reading; both streams are decoded as
            // UTF-8.
            var startInfo = new ProcessStartInfo(file)
            {
                Arguments = arguments,
                WorkingDirectory = directory,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
                StandardErrorEncoding = Encoding.UTF8,
                CreateNoWindow = true,
                UseShellExecute = false
            };

            // EnableRaisingEvents must be true for the Exited event that RunProcessAsync waits on.
            var process = new Process
            {
                EnableRaisingEvents = true,
                StartInfo = startInfo
            };

            using (process)
            {
                // The context subscribes to OutputDataReceived in its constructor, so it has to
                // exist before RunProcessAsync starts reading output.
                using (var processContext = new CompilerProcessExecutionContext(process, _outputLogger, onProgressChanged))
                {
                    // Registered after the process starts; a token that is already cancelled runs
                    // the handler at once and stops the process.
                    var runTask = RunProcessAsync(process);
                    RegisterCompileCancellationHandler(cancellationToken, processContext);

                    // The compiler's exit code is returned as-is, with no mapping to success or
                    // failure here.
                    var exitCode = await runTask;

                    // The parameterless WaitForExit also waits for the asynchronous output
                    // handlers to finish, so every trace line is processed before the options file
                    // is deleted and cancellation is reported.
                    process.WaitForExit();
                    DeleteOptionsFile(arguments);

                    HandleProcessExitMessage(processContext);
                    return exitCode;
                }
            }
        }

        public void CleanUp(IWorkflowProject project)
        {
            // Every file in the project directory matching the project name followed by anything
            // and .dll is deleted; for a project named Lib this matches Lib.dll and Lib.Extra.dll,
            // but also Library.dll.
            var outputFolder = GetOutputFolder(project);
            var libraryName = GetLibraryName(project);
            var librariesToDelete = _fileSystem.Directory.EnumerateFiles(outputFolder, libraryName + "*.dll");

            foreach (var libraryToDelete in librariesToDelete)
                _fileSystem.File.Delete(libraryToDelete);
        }

        private void HandleProcessExitMessage(CompilerProcessExecutionContext processContext)
        {
            // IsCancelled is set only by the cancellation handler; the message goes to the output
            // logger as an error and to Trace as information.
            if (processContext.IsCancelled)
            {
                _outputLogger.Log(new LogEventArgs(DateTime.Now, LocalizationResources.strings.CompileCancelledOrTimedOut, UiPath.Models.LogLevel.Error));
                Trace.TraceInformation(LocalizationResources.strings.CompileCancelledOrTimedOut);
            }
        }

        private void RegisterCompileCancellationHandler(CancellationToken cancellationToken, CompilerProcessExecutionContext processContext)
        {
            // The callback runs on whichever thread cancels the token, or synchronously during
            // Register if the token is already cancelled.
            cancellationToken.Register(() =>
            {
                try
                {
                    // Process is null once the context is disposed, so a cancel that arrives after
                    // compilation only sets the flag.
                    processContext.Process?.Kill();
                }
                catch (Exception ex)
                {
                    // A failed Kill, such as on a process that has already exited, is logged as a
                    // warning instead of escaping from the token callback.
                    var message = string.Format(LocalizationResources.ExceptionMessages.UnableToStopCompiler, ex.Message);
                    _outputLogger.Log(new LogEventArgs(DateTime.Now, message, UiPath.Models.LogLevel.Warning));
                    Trace.TraceWarning(ex.ToString());
                }
                finally
                {
                    // The flag is set even when Kill fails, so the run is still reported as
                    // cancelled.
                    processContext.IsCancelled = true;
                }
            });
        }

        private Task<int> RunProcessAsync(Process process)
        {
            var tcs = new TaskCompletionSource<int>();

            // Subscribed before Start so that an immediate exit cannot be missed; the task
            // completes with the process exit code.
            process.Exited += (sender, args) => { tcs.SetResult(process.ExitCode); };

            process.Start();
            // Starting asynchronous reads is what raises the OutputDataReceived events handled by
            // the context.
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();

            return tcs.Task;
        }

        private string GetArguments(IWorkflowProject project, IEnumerable<string> referencedAssemblies, ProjectPublishSettings publishSettings)
        {
            var directory = _fileSystem.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // Caller references, the assembly defining IWorkflowRuntime and web service assemblies
            // are merged; null or empty paths are dropped and exact duplicates removed, so a path
            // given twice is passed once.
            var allReferencedAssemblies = referencedAssemblies.Concat(GetDefaultReferences())
                                                              .Concat(GetWebServicesReferences(project))
                                                              .Where(asm => !string.IsNullOrEmpty(asm))
                                                              .Distinct()
                                                              .ToArray();

            // ExpressionLanguage is "C#" only for CSharp projects and "VB" for any other value;
            // UseCompilerV2 is on unless the profile sets the UseLegacyLibraryCompiler flag.
            var options = new CompilerOptions()
            {
                Dependencies = allReferencedAssemblies.ToArray(),
                LibraryName = GetLibraryName(project),
                OutputFolder = GetOutputFolder(project),
                PathToCompile = project.ProjectDirectory,
                Version = publishSettings.NewVersion.ToFileVersionInfoString(),
                IncludeOriginalXaml = publishSettings.IncludeOriginalXaml,
                PrivateActivities = project.DesignOptions.LibraryOptions.PrivateWorkflows.ToArray(),
                UICultureCode = System.Threading.Thread.CurrentThread.CurrentUICulture.Name,
                StudioFolder = directory,
                NeedsCurrentWorkingDirectoryResolve = publishSettings.HasResourceFiles,
                ActivitiesRootCategory = publishSettings.ActivitiesRootCategory,
                ExpressionLanguage = project.ExpressionLanguage == UiPath.Project.ExpressionLanguage.CSharp ? "C#" : 
                    "VB",
                CompileExpressions = publishSettings.CompileExpressions,
                UseCompilerV2 = !_profile.GetFlag("UseLegacyLibraryCompiler")
            };

            // A random file name in the temp folder gives each compilation its own options file.
            var optionsPath = _fileSystem.Path.Combine(_fileSystem.Path.GetTempPath(),_fileSystem.Path.GetRandomFileName());

            using (var tempFileStream = _fileSystem.File.OpenWrite(optionsPath))
            {
                var serializer = new DataContractJsonSerializer(typeof(CompilerOptions));
                serializer.WriteObject(tempFileStream, options);
            }

            // The path is quoted so that a path with spaces stays one argument; DeleteOptionsFile
            // relies on this quoting to recover the path.
            var arguments = $"studio --optionsFile \"{optionsPath}\"";

            Trace.TraceInformation("Running compiler arguments [" + arguments + "].");
            return arguments;
        }

        private void DeleteOptionsFile(string arguments)
        {
            // Splitting on the quote character puts the first quoted segment at index 1, for
            // example studio --optionsFile "T\x.json" gives the prefix, the path and an empty
            // tail; with no quote nothing is deleted.
            var parts = arguments.Split('"');
            if (parts.Length > 1)
                _fileSystem.File.Delete(parts[1]);
        }

        /// <summary>
        /// Always adds the assembly that defines IWorkflowRuntime to the compiler's dependencies.
        /// </summary>
        private string[] GetDefaultReferences()
        {
            return new[]
            {
                typeof(IWorkflowRuntime).Assembly.Location
            };
        }

        private IEnumerable<string> GetWebServicesReferences(IWorkflowProject project)
        {
            var webServices = project.WebServices;

            // A null WebServices collection yields no references instead of throwing.
            return webServices?.Select(w => project.GetWebAssemblyPath(w.UniqueReference, w.Namespace)) ??
                   Enumerable.Empty<string>();
        }

        /// <summary>
        /// The compiler writes into the project directory itself, which is also the folder that
        /// CleanUp scans.
        /// </summary>
        private static string GetOutputFolder(IWorkflowProject project)
        {
            return project.ProjectDirectory;
        }

        private static string GetLibraryName(IWorkflowProject project)
        {
            return project.Name;
        }
    }
}
