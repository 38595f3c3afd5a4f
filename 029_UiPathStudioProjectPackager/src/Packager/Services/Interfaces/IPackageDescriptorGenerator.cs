/*
 * Contract for asynchronously generating the package descriptor of a workflow project.
 */
using UiPath.Project;

namespace UiPath.Studio.ProjectPackager.Packager.Services.Interfaces
{
    public interface IPackageDescriptorGenerator
    {
        Task GeneratePackageDescriptor(IWorkflowProject project);
    }
}
