/*
 * Runs work around packing a workflow project model. The pre-pack step returns the project and the
 * publish settings to pack with as a pair, and a separate post-pack step takes the same model.
 */
using System.Threading.Tasks;
using UiPath.Project;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.Contracts.Publish;

namespace UiPath.Studio.Plugin.Workflow.Shared.Project
{
    public interface IPackagerHelperService
    {
        Task<(IWorkflowProject project, IPublishSettings settings)> PerformPrePackOperationsAsync(
            IWorkflowProjectModel projectModel,
            IPublishSettings settings);
        Task PerformPostPackOperations(IWorkflowProjectModel projectModel);
    }
}
