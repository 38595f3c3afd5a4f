/*
 * Repairs a project's web services out of process: it launches a separate repair server, connects
 * to it over IPC, and hands it the project path and referenced assemblies. RepairAllServicesAsync
 * sets the order. Initialize resets the completion source, StartWebServiceRepairServerProcess
 * launches the server, InitializeConnectionToServer connects, and RepairWebServices runs the job.
 * A fresh GUID is the endpoint both sides agree on. The shared completion source records whichever
 * comes first, the run being finalized or the server process exiting.
 */
using System;
using System.IO.Abstractions;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using UiPath.Studio.Contracts.Logs;
using UiPath.Models;
using System.Diagnostics;
using UiPath.Shared;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.Ipc.Shared;
using UiPath.Studio.Plugin.Workflow.Contracts.ActivitiesGenerator;
using UiPath.Studio.Shared.Utilities;
using UiPath.Studio.WebServiceRepair.Shared;
using UiPath.Studio.WebServiceRepair.Shared.CLI;
using UiPath.Studio.WebServiceRepair.Shared.Models.JobArgs;
using UiPath.Studio.WebServiceRepair.Shared.Services;
using UiPath.Studio.WebServiceRepair.Shared.Services.Interfaces;
using UiPath.Studio.Analytics;
using System.Reflection;
using System.IO;
using UiPath.Studio.App.Project;
using UiPath.Studio.WebServiceRepair.Shared.Models.Base;

namespace UiPath.Studio.ProjectPackager.Packager.Services
{
    public class WebServiceRepairServiceProxy : IWebServiceRepairService
    {
        private readonly IFileSystem _fileSystem;
        private readonly IOutputLoggerService _outputLogger;
        /// <summary>
        /// The two outcomes the completion source can hold. Only the first TrySetResult takes
        /// effect; later calls return false and change nothing.
        /// </summary>
        private enum RepairStatus
        {
            Finalized,
            Exited,
        }

        /// <summary>
        /// Replaced by Initialize at the start of each run, then completed by ProcessExited or by
        /// the finally block in RepairAllServicesAsync.
        /// </summary>
        private TaskCompletionSource<RepairStatus> _taskCompletionSource;

        public WebServiceRepairServiceProxy(IFileSystem fileSystem, IOutputLoggerService outputLogger)
        {
            _fileSystem = fileSystem;
            _outputLogger = outputLogger;
        }

        public async Task RepairAllServicesAsync(IProject project, IWebServiceFileSystem accessManager, IProgress<string> progress, CancellationToken cancellationToken = default(CancellationToken))
        {

            // The same GUID string goes to the child process as its CLI endpoint and to
            // ConnectToServer, so client and server meet on one name.
            string webServiceRepairServiceIdentity = Guid.NewGuid().ToString();
            // -1 means no process was started, so the finally block skips cleanup if launching
            // threw before returning an id.
            int processId = -1;
            Initialize();
            try
            {
                IpcFactoryBaseServices ipcFactoryBaseServices = new IpcFactoryBaseServices(_fileSystem, null);
                processId = StartWebServiceRepairServerProcess(webServiceRepairServiceIdentity, project);
                WebServiceRepairServerAdapter webServiceServerAdapter = await InitializeConnectionToServer(ipcFactoryBaseServices, webServiceRepairServiceIdentity);
                // Null when the project is not a workflow project, in which case an empty list
                // is passed below.
                var dlls = (project as IWorkflowProjectModel)?.ReferencedAssemblies;
                await RepairWebServices(webServiceServerAdapter, project.FilePath, dlls?.ToArray() ?? Array.Empty<string>(), progress, cancellationToken);
            }
            finally
            {
                // Cleanup runs whenever a process was started, including when connecting or
                // repairing threw.
                if (processId != -1)
                {
                    ProcessManager.Clear(processId);
                    _taskCompletionSource?.TrySetResult(RepairStatus.Finalized);
                }
            }

        }

        private int StartWebServiceRepairServerProcess(string webServiceRepairServiceIdentity, IProject project)
        {
            // The child gets the endpoint to listen on and the caller's UI culture name.
            CliOptions cliOptions = new CliOptions { Endpoint = webServiceRepairServiceIdentity, Culture = Thread.CurrentThread.CurrentUICulture.Name };
            var argsString = cliOptions.FormatCommandLine();
            _outputLogger.Log(new LogEventArgs(DateTime.Now, $"WebServiceRepair args: {argsString}", LogLevel.Debug));

            // The repair executable is looked up in the target framework's bin directory, resolved
            // relative to the folder of the running assembly.
            string projectAssemblyOutputFolder = project.TargetFramework.GetTargetBinDirectory(_fileSystem, Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
            string webServiceRepairLocation = CommandLineUtils.GetExeOrPortableCommandLinePath(_fileSystem, projectAssemblyOutputFolder, WebServiceRepairUtils.GetAppName());

            // Fails early with the missing path rather than starting a process that cannot exist.
            if (!_fileSystem.File.Exists(webServiceRepairLocation))
            {
                throw new ProjectPackagerFailException(webServiceRepairLocation);
            }

            ProcessStartInfo processStartInfo = CommandLineUtils.GetDotnetStartInfo(webServiceRepairLocation, argsString);
            // ProcessExited is registered as the exit callback, and the returned id is what
            // RepairAllServicesAsync later clears.
            return ProcessManager.Start(processStartInfo.FileName, processStartInfo.Arguments, ProcessExited);
        }


        private static async Task<WebServiceRepairServerAdapter> InitializeConnectionToServer(IpcFactoryBaseServices ipcFactoryBaseServices, string webServiceRepairServerIdentity)
        {
            // The factory lambda captures ipcFactoryBaseServices, so every IPC factory the adapter
            // creates shares the same base services.
            var webServiceServerAdapter = new WebServiceRepairServerAdapter(true, new WebServiceRepairIpcFactory.Factory((friendlyName, callback, processObserver) => new WebServiceRepairIpcFactory(friendlyName, callback, processObserver, ipcFactoryBaseServices)));

            // The client identifies itself as "WebServiceRepairClient" on the endpoint the server
            // was started with.
            await webServiceServerAdapter.ConnectToServer(webServiceRepairServerIdentity, "WebServiceRepairClient", false);


            return webServiceServerAdapter;
        }

        private static async Task RepairWebServices(WebServiceRepairServerAdapter webServiceServerAdapter, string projectPath, string[] assemblies, IProgress<string> progress, CancellationToken cancellationToken)
        {

            var webServiceRepairServerInitArgs = new WebServiceRepairServerInitArgs

            {
                ProjectPath = projectPath,
                Assemblies = assemblies
            };

            // Awaits the whole repair job. The cancellation token reaches the server only through
            // the call args.
            await webServiceServerAdapter.StartServicesRepair(webServiceRepairServerInitArgs, new WebServiceRepairServiceCallArgs
            {
                CancellationToken = cancellationToken,
                OnProgressChanged = (WebServiceRepairProgress jobProgress) =>
                {
                    // Only the web service name is forwarded, so callers see one string per
                    // progress update.
                    progress.Report(jobProgress.WebServiceName);
                }
            });
        }
        private void Initialize()
        {
            // A new source per run keeps a previous run's result from satisfying this one.
            _taskCompletionSource = new TaskCompletionSource<RepairStatus>();
        }

        private void ProcessExited()
        {
            // Uses TrySetResult, so an exit after the run was already finalized is ignored instead
            // of throwing.
            _taskCompletionSource?.TrySetResult(RepairStatus.Exited);
        }
    }
}
