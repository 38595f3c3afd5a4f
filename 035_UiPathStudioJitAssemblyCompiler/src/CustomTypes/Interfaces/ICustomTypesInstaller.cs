using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices.ComTypes;
using System.Threading.Tasks;
using UiPath.StudioCommon.CustomEntities;

namespace UiPath.Studio.JitAssemblyCompiler.CustomTypes.Interfaces;

public interface ICustomTypesInstaller
{
    /// <summary>
    /// Initialize the service. For each entity kind, matching assembly run.
    /// </summary>
    /// <param name="projectDirectory">the current project directory</param>
    /// <param name="referencedAssemblies">assemblies referenced by the current project</param>
    ValueTask InitializeAsync(string projectDirectory, IReadOnlyCollection<Assembly> referencedAssemblies);

    /// <summary>
    /// Loads assembly information stored in the key-value cache
    /// </summary>
    /// <param name="entityAssemblyKey">key of the requested assembly</param>
    /// <param name="customAssemblyWrapper">Custom entity information</param>
    /// <returns>true if found, false otherwise</returns>
    bool GetJitAssembly(EntityAssemblyKey entityAssemblyKey, out CustomTypesAssembly customAssemblyWrapper);

    /// <summary>
    /// Compiles and loads one entity assembly from the args; throws when projectDirectory is null
    /// or empty.
    /// </summary>
    ValueTask<CustomTypesAssembly> BuildDynamicEntityAssembly(CustomTypeGenerateArgs args, string projectDirectory);

    /// <summary>
    /// Rebuilds assemblies from the stored schema one at a time, storing each and passing it to
    /// processAssembly in order.
    /// </summary>
    ValueTask InitializeNestedTypesAsync(
        string projectDirectory,
        Func<IReadOnlyCollection<Assembly>> getReferencedAssemblies,
        Func<CustomTypesAssembly, Task> processAssembly);
}
