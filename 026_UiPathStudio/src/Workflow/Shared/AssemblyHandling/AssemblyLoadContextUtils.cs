using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using UiPath.Shared;

namespace UiPath.Studio.Workflow.Shared.AssemblyHandling;

public static class AssemblyLoadContextUtils
{
    /// <summary>
    /// Returns the WorkflowAssemblyLoadContext used for the library assemblies from Activities Libaries folder.
    /// </summary>
    public static System.Runtime.Loader.AssemblyLoadContext GetActivitiesLoadContext()
        => AssemblyLoadContext.All.FirstOrDefault(ctx => ctx.Name == AssemblyLoadContextConstants.ActivitiesLoadContextName);

    /// <summary>
    /// Returns list of Activities Library assemblies loaded in the project ActivitiesAssemblyLoadContext 
    /// joined wtih the ones from default AssemblyLoadContext.
    /// </summary>
    /// <param name="activitiesContext">
    /// Optionally, the Activities Load Context can be provided if already known. 
    /// Otherwise it wll be extraxted via <see cref="GetActivitiesLoadContext"/>.
    /// </param>
    public static IReadOnlyCollection<Assembly> GetActivitiesAssemblies(
        AssemblyLoadContext activitiesContext = null)
    {
        activitiesContext ??= GetActivitiesLoadContext();
        return GetActivitiesAssemblies(activitiesContext.Assemblies);
    }

    /// <summary>
    /// Returns list of Activities Library assemblies loaded in the project ActivitiesAssemblyLoadContext 
    /// joined wtih the ones from default AssemblyLoadContext.
    /// </summary>
    public static IReadOnlyCollection<Assembly> GetActivitiesAssemblies(IEnumerable<Assembly> activityAssemblies)
    {
        var defaultAssemblies = AssemblyLoadContext.Default.Assemblies;

        return activityAssemblies
            .Concat(defaultAssemblies)
            .GroupBy(asm => AssemblyNameCache.GetCachedShortName(asm))
            .Select(g => g.First())
            .ToList();
    }
}
