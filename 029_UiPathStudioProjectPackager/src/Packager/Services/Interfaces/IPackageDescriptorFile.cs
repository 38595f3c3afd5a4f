/*
 * Contract that asynchronously produces one descriptor entry from a workflow project.
 */
using UiPath.Project;

namespace UiPath.Studio.ProjectPackager.Packager.Services.Interfaces;

public interface IPackageDescriptorFile
{
    Task<IPackageDescriptorEntry> Generate(IWorkflowProject project);
}
