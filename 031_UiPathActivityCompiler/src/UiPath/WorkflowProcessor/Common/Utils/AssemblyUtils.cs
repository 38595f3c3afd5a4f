using System.Diagnostics;
using System.Reflection;

namespace UiPath.WorkflowProcessor.Common.Utils;

/// <summary>
/// Loading of the assemblies the compilers generate code against: the workflow runtime and the
/// assemblies found beside the compiler.
/// </summary>
public static class AssemblyUtils
{
    private static readonly string[] WorkflowFoundationAssemblies = ["System.Activities"];

    private static readonly string[] WorkflowFoundationRelatedAssemblies =
        ["System.Activities", "System.Activities.Presentation", "System.Activities.Core.Presentation"];

    public static void LoadWorkflowFoundationAssemblies() => TryLoadAssembliesWithPartialName(WorkflowFoundationAssemblies).ToList();

    public static void LoadWorkflowFoundationRelatedAssemblies() => TryLoadAssembliesWithPartialName(WorkflowFoundationRelatedAssemblies).ToList();

    /// <summary>The names of the assemblies the given ones refer to.</summary>
    public static IEnumerable<string> GetAssemblyDependencies(IEnumerable<Assembly> assemblies) =>
        assemblies.SelectMany(a => a.GetReferencedAssemblies()).Select(n => n.Name).Distinct(StringComparer.OrdinalIgnoreCase).ToList();

    /// <summary>Loads each assembly by its simple name; names that do not load are skipped.</summary>
    public static IEnumerable<Assembly> TryLoadAssembliesWithPartialName(IEnumerable<string> assemblyNames)
    {
        foreach (var name in assemblyNames)
        {
            Assembly assembly = null;
            try
            {
                assembly = Assembly.Load(new AssemblyName(name));
            }
            catch (Exception e) when (e is FileNotFoundException or FileLoadException or BadImageFormatException)
            {
                Trace.TraceWarning($"{name}: {e.Message}");
            }

            if (assembly != null)
                yield return assembly;
        }
    }
}
