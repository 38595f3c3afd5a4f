/*
 * Returns a read-only collection of assembly strings for a given workflow project.
 */
using System.Collections.Generic;
using UiPath.Project;

namespace UiPath.Studio.Contracts.Entities
{
    public interface ILocalEntitiesService
    {
        IReadOnlyCollection<string> GetAssemblies(IWorkflowProject project);
    }
}
