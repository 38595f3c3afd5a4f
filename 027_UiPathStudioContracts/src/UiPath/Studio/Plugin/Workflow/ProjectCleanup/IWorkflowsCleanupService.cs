/*
 * Validates and cleans up workflows asynchronously, each returning a ValidationOperationResult.
 */
using System.Threading.Tasks;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Plugin.Workflow.ProjectCleanup
{
    public interface IWorkflowsCleanupService
    {
        /// <summary>
        /// Defaults make a plain call cancellable and error-logging.
        /// </summary>
        Task<ValidationOperationResult> ValidateWorkflowsAsync(bool isCancellable = true, bool logErrors = true);
        Task<ValidationOperationResult> CleanupWorkflowsAsync();
    }
}
