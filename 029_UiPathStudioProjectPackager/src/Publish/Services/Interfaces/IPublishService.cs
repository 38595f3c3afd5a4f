/*
 * Contract for publishing or building a project model with given settings. One PublishAsync
 * overload takes a function that builds the package from the settings and returns its result.
 */
using System.Threading.Tasks;
using UiPath.Project;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.Contracts.Publish;

namespace UiPath.Studio.ProjectPackager.Publish.Services.Interfaces
{
    public interface IPublishService
    {
        Task PublishAsync(IWorkflowProjectModel project, IPublishSettings settings, Func<IPublishSettings, Task<BuildPackageResult>> buildPackageFunc);
        Task PublishAsync(IWorkflowProjectModel projectModel, IPublishSettings settings);
        Task BuildAsync(IWorkflowProjectModel projectModel, IPublishSettings settings);
    }

}
