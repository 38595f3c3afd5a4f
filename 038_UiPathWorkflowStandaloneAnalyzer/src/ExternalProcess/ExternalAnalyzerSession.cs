using System;
using System.IO.Abstractions;
using System.Threading.Tasks;
using UiPath.Analyzer.Shared;
using UiPath.Analyzer.Shared.Args;
using UiPath.Analyzer.Shared.Service;
using UiPath.Shared;
using UiPath.Studio.App.Processes;
using UiPath.Studio.Ipc.Shared;
using UiPath.Workflow.StandaloneAnalyzer.Interfaces;

namespace UiPath.Workflow.StandaloneAnalyzer.ExternalProcess;

/// <summary>
/// Runs the analyzer in a program of its own (for projects of the legacy framework), reached over
/// IPC; when that program ends before the analysis does, the run ends as Exited.
/// </summary>
internal sealed class ExternalAnalyzerSession : IAnalyzerFactory
{
    private readonly AnalyzerProxyFactory _proxyFactory;
    private IWorkflowAnalyzer _workflowAnalyzer;

    public ExternalAnalyzerSession(WorkflowAnalyzerCallback callback, IFileSystem fileSystem, AnalyzerAction action,
        ProjectWorkItem projectWorkItem, string language, string[] assemblies, TaskCompletionSource<AnalysisStatus> taskCompletionSource)
    {
        _proxyFactory = new AnalyzerProxyFactory(callback, projectWorkItem.TargetFramework,
            new IpcFactoryBaseServices(fileSystem, new ProcessService(process => new ProcessWrapper(process))));
        _proxyFactory.SetLanguage(language);
        callback.OnProcessTerminated += (_, _) => taskCompletionSource.TrySetResult(AnalysisStatus.Exited);
    }

    public async Task<IWorkflowAnalyzer> CreateWorkflowAnalyzer()
    {
        _workflowAnalyzer = await _proxyFactory.CreateProxy();
        await _workflowAnalyzer.Handshake(new(new HandshakeArgs()));
        return _workflowAnalyzer;
    }

    public async ValueTask DisposeAsync()
    {
        try
        {
            await (_workflowAnalyzer?.Shutdown() ?? Task.CompletedTask);
        }
        catch (Exception ex)
        {
            // The analyzer program may already be gone.
            ex.Trace(nameof(DisposeAsync));
        }
        _proxyFactory.Dispose();
    }

    public void Dispose()
    {
        _proxyFactory.Dispose();
    }
}
