/*
 * IPC contracts between the host and the analysis process. The analyzer side loads assemblies and
 * configuration, reloads configuration and shuts down. The callback side receives result and
 * metadata messages one at a time or in arrays, a completion for each WorkItem, and a final
 * validity flag. IStudioAnalyzerCallback also exposes those completions as events and adds a
 * job-start notice.
 */
using System.Threading.Tasks;
using UiPath.Analyzer.Shared.Args;
using UiPath.Analyzer.Shared.Models;
using UiPath.Studio.Ipc.Shared;

namespace UiPath.Analyzer.Shared
{
    public interface IWorkflowAnalyzerCallback
    {
        Task<bool> SendMessage(AnalyzerMessage message);
        Task<bool> SendMetadataMessage(AnalyzerMetadataMessage metadataMessage);
        Task JobCompleted(WorkItem item);
        Task<bool> SendMessages(AnalyzerMessage[] analyzerMessages);
        Task<bool> SendMetadataMessages(AnalyzerMetadataMessage[] metadataMessages);
        Task WorkCompleted(bool isValid);
    }

    public interface IWorkflowAnalyzer : IWorkflowAnalyzerCore, IIpcHandshake
    {
        Task LoadAssembliesAndConfiguration(string[] paths, string profileKey, bool hasSettings);
        Task ReloadConfiguration();
        Task Shutdown();
    }

    /// <summary>
    /// Observes ongoing jobs
    /// </summary>
    public interface IStudioAnalyzerCallback : IWorkflowAnalyzerCallback, IProcessObserver, IProcessObserverEvents
    {
        event System.EventHandler<WorkItem> JobCompletedHandler;
        event System.EventHandler<AnalyzerEventArgs> WorkCompletedHandler;
        Task OnJobStarted();
    }
}
