using System.Collections.Generic;
using System.Reflection;

namespace UiPath.Studio.Shared.Assemblies
{
    /// <summary>The assemblies a project builds for itself (coded workflows, jit types) and where they lie.</summary>
    public interface IProjectAssemblyProvider
    {
        IReadOnlyCollection<Assembly> Assemblies { get; }

        IReadOnlyCollection<string> GetAssembliesPaths(string projectDirectory);
    }
}
