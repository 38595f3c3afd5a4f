/*
 * Contract that maps one package to its dependency packages.
 */
using UiPath.NuGet;

namespace UiPath.WorkflowCompiler.Core.Services
{
    public interface IProjectDependenciesProvider
    {
        IEnumerable<Package> GetDependencies(Package package);
    }
}
