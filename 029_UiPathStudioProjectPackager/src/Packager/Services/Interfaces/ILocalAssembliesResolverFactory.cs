/*
 * Factory contract that builds a local-assemblies resolver for a given workflow project model.
 */
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.DataBaseServer.Services.Interfaces;

namespace UiPath.Studio.ProjectPackager.Packager.Services.Interfaces
{
    public interface ILocalAssembliesResolverFactory
    {
        ILocalAssembliesResolver Create(IWorkflowProjectModel workflowProjectModel);
    }
}
