using System;
using System.Collections.Generic;
using System.Reflection;

namespace UiPath.Studio.Shared.Assemblies
{
    /// <summary>The assemblies loaded for a project: its dependencies and the activities packages.</summary>
    public interface IAssemblyContainer
    {
        IEnumerable<IAssemblyInfo> Assemblies { get; }

        IEnumerable<Assembly> GetActivitiesAssemblies();

        Type GetType(string fullyQualifiedName);
    }

    /// <summary>An assembly of the container.</summary>
    public interface IAssemblyInfo
    {
        Assembly Assembly { get; }
    }
}
