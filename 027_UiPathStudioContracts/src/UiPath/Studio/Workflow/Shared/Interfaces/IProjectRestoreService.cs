/*
 * Restores a workflow project asynchronously from a package restore context, taking a cancellation
 * token and returning a ProjectRestoreResult.
 */
using UiPath.Project;
using UiPath.Studio.Workflow.Shared.Utilities;
using System.Threading;
using System.Threading.Tasks;

namespace UiPath.Studio.Workflow.Shared.Interfaces
{
    public interface IProjectRestoreService
    {
        Task<ProjectRestoreResult> Restore(IWorkflowProject project, PackageRestoreContext packageRestoreContext, CancellationToken cancellationToken);
    }
}
