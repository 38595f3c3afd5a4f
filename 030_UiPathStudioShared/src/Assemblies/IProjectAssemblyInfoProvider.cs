/*
 * Asynchronously supplies a read-only collection of assembly information for a project.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace UiPath.Studio.Shared.Assemblies
{
    public interface IProjectAssemblyInfoProvider
    {
        Task<IReadOnlyCollection<IAssemblyInfo>> GetAssembliesAsync();
    }
}
