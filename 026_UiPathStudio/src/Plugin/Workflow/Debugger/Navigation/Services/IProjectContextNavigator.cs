using System;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Studio.Plugin.Workflow.Debugger.Navigation.Models;
using UiPath.Studio.Plugin.Workflow.Contracts.Services;

namespace UiPath.Studio.Plugin.Workflow.Debugger.Navigation.Services
{
    /// <summary>
    /// Opens projects and workflows and selects elements in them. Disposing releases the navigator.
    /// </summary>
    public interface IProjectContextNavigator : IDisposable
    {
        /// <summary>
        /// Selects a workflow element.
        /// Opens the associated project and the parent workflow, if they are not already opened (in Studio or in the domain).
        /// Focuses the element inside the opened workflow (focus - open references, navigate to activity, show variable in UI).
        /// </summary>
        /// <returns>
        /// True if the element was found and selected. False otherwise.
        /// </returns>
        Task<WorkflowHighlightResult> SelectAsync(WorkflowHighlight highlight, CancellationToken ct = default);

        /// <summary>
        /// Tries to open a workflow file.
        /// </summary>
        Task<IWorkflowDocument?> OpenDocumentAsync(string path, CancellationToken ct = default);

        /// <summary>
        /// Removes highlights that earlier selections left in the given document.
        /// </summary>
        Task ClearHighlightingAsync(IWorkflowDocument document);
    }
}
