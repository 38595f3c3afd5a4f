/*
 * Repairs a project's generated assemblies by launching a separate web-service repair process and
 * driving it over IPC. RepairAllAssemblies first resets state and deletes earlier outputs. It
 * starts the process with a fresh GUID as its endpoint, connects under that identity, and sends
 * the project file path and referenced assemblies. It returns the paths the server reports as
 * generated. These paths stay tracked until Cleanup deletes them, and on failure Cleanup runs at
 * once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommandLine;
using UiPath.Models;
using UiPath.Studio.App.Project;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Logs;
using UiPath.Studio.Ipc.Shared;
using UiPath.Studio.JitAssemblyCompiler.Interfaces;
using UiPath.Studio.Plugin.Workflow.Contracts.AssemblyGenerator;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.Shared.Utilities;
using UiPath.Studio.WebServiceRepair.Shared;
using UiPath.Studio.WebServiceRepair.Shared.CLI;
using UiPath.Studio.WebServiceRepair.Shared.Models.Base;
using UiPath.Studio.WebServiceRepair.Shared.Models.JobArgs;
using UiPath.Studio.WebServiceRepair.Shared.Services;
using UiPath.Studio.WebServiceRepair.Shared.Services.Interfaces;
using UiPath.Shared;
using UiPath.Studio.Shared;
using Thread = System.Threading.Thread;

namespace UiPath.Studio.ProjectPackager.Packager.Services;

public sealed class GeneratedAssembliesServiceProxy : IGeneratedAssembliesRepairService
{
    /// <summary>
    /// Outcome recorded in the completion source: Finalized when the repair call ends, Exited when
    /// the process exit callback fires.
    /// </summary>
    private enum RepairStatus
    {
        Finalized,
        Exited
    }

    private readonly IFileSystem _fileSystem;
    private readonly IOutputLoggerService _outputLogger;
    private readonly IAssemblyProviderCollection _assemblyProviders;

    /// <summary>
    /// Recreated for each repair run; because TrySetResult is used, only the first of the finalize
    /// and exit signals is kept.
    /// </summary>
    private TaskCompletionSource<RepairStatus> _taskCompletionSource;

    private readonly List<string> _tempFilesPaths = new List<string>();

    public GeneratedAssembliesServiceProxy(IFileSystem fileSystem, IOutputLoggerService outputLogger, IAssemblyProviderCollection assemblyProviderCollection)
    {
        _fileSystem = fileSystem;
        _outputLogger = outputLogger;
        _assemblyProviders = assemblyProviderCollection;
    }

    public int GetNumberOfServices(IWorkflowProjectModel project)
    {
        var currentProject = (IProject)project;
        // Counts each assembly provider, each referenced web service and one more; for example, 2
        // providers and 3 web services give 6. The project must be an IProject or the cast throws.
        return _assemblyProviders.Count() + currentProject.ReferencedWebServices.Count() + 1;
    }

    public async Task<IEnumerable<string>> RepairAllAssemblies(IWorkflowProjectModel project, string initiatedBy, IProgress<string> progress, CancellationToken ct = default)
    {
        var webServiceRepairServerIdentity = Guid.NewGuid().ToString();
        // -1 means no process was started, so the finally block has nothing to clear if the start
        // fails.
        var processId = -1;

        // Must run before the process starts. It creates the completion source that the exit
        // callback sets, and it deletes files from the previous run.
        Initialize(project);

        try
        {
            var ipcFactoryBaseServices = new IpcFactoryBaseServices(_fileSystem, null);
            // The same GUID is passed on the command line as the endpoint and used below to
            // connect, so the client talks to the process it launched.
            processId = StartRepairAssembliesServerProcess(webServiceRepairServerIdentity, project);
            var webServiceServerAdapter = await InitializeConnectionToServer(ipcFactoryBaseServices, webServiceRepairServerIdentity);
            var assemblies = ((IProject)project).ReferencedAssemblies.ToArray();
            var generatedPaths = await RepairGeneratedAssemblies(webServiceServerAdapter, ((IPersistableItem)project).FilePath, assemblies, progress, initiatedBy, ct);
            _tempFilesPaths.AddRange(generatedPaths);
            // The caller gets a copy of the tracked list; the files stay until Cleanup runs.
            return _tempFilesPaths.ToList();
        }
        catch
        {
            // Files from this failed run and any tracked from earlier runs are deleted before the
            // exception propagates.
            Cleanup(project);
            throw;
        }
        finally
        {
            if (processId != -1)
            {
                // Once the process has started, the process is cleared whether repair succeeds or
                // throws.
                ProcessManager.Clear(processId);
                // If the exit callback has already recorded Exited, this has no effect.
                _taskCompletionSource?.TrySetResult(RepairStatus.Finalized);
            }
        }
    }

    /// <summary>
    /// Deletes every path tracked from repair runs and empties the list.
    /// </summary>
    public void Cleanup(IWorkflowProjectModel project)
    {
        _tempFilesPaths.ForEach(o => _fileSystem.TryDeleteFile(o));
        _tempFilesPaths.Clear();
    }

    private int StartRepairAssembliesServerProcess(string webServiceRepairServiceIdentity, IWorkflowProjectModel project)
    {
        // The child process receives the endpoint and the current UI culture name as command-line
        // options.
        var cliOptions = new CliOptions
        {
            Endpoint = webServiceRepairServiceIdentity,
            Culture = Thread.CurrentThread.CurrentUICulture.Name
        };
        var args = Parser.Default.FormatCommandLine(cliOptions);
        _outputLogger.Log(new LogEventArgs(DateTime.Now, "WebServiceRepair args: " + args, LogLevel.Info));

        // The repair binary is looked for in the target framework's bin directory, resolved from
        // the folder of the executing assembly.
        var editingDir = ((IProject)project).TargetFramework.GetTargetBinDirectory(_fileSystem, Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location));
        // If neither an executable nor a portable command line is found, this fails with
        // ProjectPackagerFailException naming the app and directory.
        var startInfo = CommandLineUtils.GetDotnetStartInfo(CommandLineUtils.GetExeOrPortableCommandLinePath(_fileSystem, editingDir, WebServiceRepairUtils.GetAppName())
            ?? throw new ProjectPackagerFailException(string.Format(ProjectPackager.LocalizationResources.strings.MissingBinary, WebServiceRepairUtils.GetAppName(), editingDir)), args);

        // ProcessExited is registered as the exit callback, and the returned id is what the
        // finally block later clears.
        return ProcessManager.Start(startInfo.FileName, startInfo.Arguments, ProcessExited);
    }

    private static async Task<WebServiceRepairServerAdapter> InitializeConnectionToServer(IpcFactoryBaseServices ipcFactoryBaseServices, string webServiceRepairServerIdentity)
    {
        // Every IPC channel the adapter creates shares the same base services instance.
        var ipcFactory = new WebServiceRepairIpcFactory.Factory((friendlyName, callback, processObserver) => new WebServiceRepairIpcFactory(friendlyName, callback, processObserver, ipcFactoryBaseServices));

        var webServiceServerAdapter = new WebServiceRepairServerAdapter(isCalledRemotely: true, ipcFactory: ipcFactory);
        // Connects as "WebServiceRepairClient" to the server identified by the GUID.
        await webServiceServerAdapter.ConnectToServer(webServiceRepairServerIdentity, "WebServiceRepairClient", false);

        return webServiceServerAdapter;
    }

    private static async Task<IEnumerable<string>> RepairGeneratedAssemblies(WebServiceRepairServerAdapter webServiceServerAdapter, string projectPath, string[] assemblies, IProgress<string> progress, string initiatedBy, CancellationToken cancellationToken)
    {
        return await webServiceServerAdapter.StartServicesRepair(new WebServiceRepairServerInitArgs {ProjectPath = projectPath, Assemblies = assemblies, InitiatedBy = initiatedBy},
            new WebServiceRepairServiceCallArgs
            {
                CancellationToken = cancellationToken,
                OnProgressChanged = (jobProgress) => progress.Report(jobProgress.WebServiceName),
            });
    }

    private void Initialize(IWorkflowProjectModel project)
    {
        _taskCompletionSource = new TaskCompletionSource<RepairStatus>();

        Cleanup(project);
    }

    private void ProcessExited()
    {
        // The null-conditional makes an exit before any run harmless, and TrySetResult ignores an
        // exit after the run was already finalized.
        _taskCompletionSource?.TrySetResult(RepairStatus.Exited);
    }
}
