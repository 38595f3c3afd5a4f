/*
 * Contract that filters a set of assembly names and asynchronously resolves requested names to
 * System.Reflection.Assembly objects; implementations decide which names count as valid.
 */
using System.Runtime.Loader;
using System.Collections.Generic;
using System.Threading.Tasks;
using UiPath.Studio.DataBaseServer.Shared.Services;

namespace UiPath.Studio.ProjectCleanup
{
    public interface IProjectReferencedAssembliesResolver
    {
        IEnumerable<string> GetValidAssembliesNames(IEnumerable<string> assembliesNames);
        Task<IEnumerable<System.Reflection.Assembly>> GetReferencedAssemblies(IEnumerable<string> requestedAssembliesNames);
    }
}
