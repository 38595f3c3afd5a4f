/*
 * Declares an asynchronous check of a workflow project model for a given validation reason that
 * returns pass or fail.
 */
using System.Threading.Tasks;
using UiPath.Studio.Contracts;
using UiPath.Studio.Plugin.Workflow.Shared.Services.Interfaces;
using UiPath.Studio.Contracts.Project;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    public interface IPublishValidationService
    {
        Task<bool> ValidateAsync(IWorkflowProjectModel projectModel, ValidationReason reason);
    }
}
