/*
 * Reads a project's local assembly paths, split into fixed and collectible sets; a project takes
 * one through RegisterLocalAssemblyReader.
 */
using System.Collections.Generic;

namespace UiPath.Project.Interfaces
{
    public interface ILocalAssembliesReader
    {
        IEnumerable<string> GetLocalFixedAssemblies(IWorkflowProject project);

        IEnumerable<string> GetLocalCollectibleAssemblies(IWorkflowProject project);
    }
}
