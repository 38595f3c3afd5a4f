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

        /// <summary>The assembly as loaded for reflection only (metadata), beside the one loaded to run.</summary>
        Assembly ReflectionAssembly { get; }

        string Name { get; }

        string FullName { get; }

        /// <summary>The file the assembly was loaded from.</summary>
        string Path { get; }

        IEnumerable<Type> ExportedTypes { get; }

        IEnumerable<Type> ReflectionExportedTypes { get; }

        /// <summary>The type as the reflection load of this assembly sees it (for IsAssignableFrom against its exported types).</summary>
        Type GetReflectionType(Type type);
    }
}
