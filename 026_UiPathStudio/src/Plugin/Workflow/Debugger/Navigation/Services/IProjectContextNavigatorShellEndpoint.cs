/*
 * Declares a cancellable asynchronous contract with two operations: opening a workflow document by
 * path, where success comes back as a bool, and selecting a workflow highlight.
 */
using System.Threading;
using System.Threading.Tasks;
using UiPath.Studio.Plugin.Workflow.Debugger.Navigation.Models;

namespace UiPath.Studio.Plugin.Workflow.Debugger.Navigation.Services
{
    public interface IProjectContextNavigatorShellEndpoint
    {
        Task<bool> TryOpenDocumentAsync(string path, CancellationToken ct = default);

        Task<WorkflowHighlightResult> SelectAsync(WorkflowHighlight highlight, CancellationToken ct = default);
    }
}
