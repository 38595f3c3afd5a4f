using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;

namespace UiPath.Studio.Workflow.Shared.AssemblyHandling;

public static class WorkflowAssembliesUtils
{
    /// <summary>
    /// Returns array of assemblies from <see cref="AssemblyLoadContext"/> default.
    /// </summary>
    public static Assembly[] GetDefaultContextAssemblies() =>
        AssemblyLoadContext.Default.Assemblies.ToArray();

    /// <summary>
    /// Returns array of custom assemblies from Activities Load Context and the assemblies from the 
    /// default <see cref="AssemblyLoadContext"/>.
    /// </summary>
    public static IReadOnlyCollection<Assembly> GetActivitiesAssemblies() =>
        AssemblyLoadContextUtils.GetActivitiesAssemblies();

    /// <summary>
    /// Returns array of assemblies from the custom Activities <see cref="AssemblyLoadContext"/>.
    /// </summary>
    public static IReadOnlyCollection<Assembly> GetActivitiesContextAssemblies() =>
        AssemblyLoadContextUtils.GetActivitiesLoadContext().Assemblies.ToArray();
}
