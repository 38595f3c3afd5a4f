/*
 * Contract that loads activity services from an assembly container.
 */
using UiPath.Studio.Shared.Assemblies;

namespace UiPath.Studio.Workflow.Shared.Interfaces
{
    public interface IActivitiesServiceLoader
    {
        void Load(IAssemblyContainer assemblyContainer);
    }
}
