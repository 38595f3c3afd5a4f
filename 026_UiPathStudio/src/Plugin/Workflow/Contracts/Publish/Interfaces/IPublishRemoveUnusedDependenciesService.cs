using System.Threading.Tasks;
using UiPath.Studio.Contracts.Project;

namespace UiPath.Studio.Plugin.Workflow.Contracts.Publish.Interfaces
{
    /// <summary>
    /// The publish step 'Remove Unused Dependencies': returns the project model without the
    /// dependencies its workflows do not use. The packager registers no implementation of it.
    /// </summary>
    public interface IPublishRemoveUnusedDependenciesService
    {
        Task<IWorkflowProjectModel> ExecuteAsync(IWorkflowProjectModel project);
    }
}
