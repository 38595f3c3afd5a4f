/*
 * Hooks around packing a project. Pre-pack returns the loaded project together with a publish
 * settings value, and post-pack takes the project model.
 */
using UiPath.Project;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.Contracts.Publish;

namespace UiPath.Studio.Workflow.Shared.Project.Interfaces;

public interface IPackagerHelperService
{
    Task<(IWorkflowProject loadedProject, IPublishSettings)> PerformPrePackOperationsAsync(IWorkflowProjectModel projectModel, IPublishSettings settings);

    Task PerformPostPackOperations(IWorkflowProjectModel projectModel);
}
