/*
 * Contract for asynchronously preparing local triggers for publishing, using both the project
 * model and the workflow project.
 */
using UiPath.Project;
using UiPath.Studio.Contracts.Project;

namespace UiPath.Studio.ProjectPackager.Packager.Services;

public interface ILocalTriggersPublishConfigurator
{
    Task SetupAsync(IWorkflowProjectModel projectModel, IWorkflowProject project, CancellationToken ct = default);
}
