/*
 * Loads activities services from the assemblies held in an assembly container.
 */
using UiPath.Studio.Shared.Assemblies;

namespace UiPath.Studio.Plugin.Workflow.Shared.Services.Interfaces
{
    public interface IActivitiesServiceLoader
    {
        void Load(IAssemblyContainer assemblyContainer);
    }
}
