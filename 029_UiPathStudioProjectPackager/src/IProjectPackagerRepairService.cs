/*
 * Contract for generating a project's custom assemblies asynchronously from its publish settings,
 * with a separate synchronous Cleanup step.
 */
using UiPath.Project;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.ProjectPackager.Publish.Models;

namespace UiPath.Studio.ProjectPackager
{
    public interface IProjectPackagerRepairService
    {
        Task GenerateCustomAssembliesAsync(IWorkflowProject projectModel, ProjectPublishSettings settings);

        void Cleanup();
    }
}
