/*
 * Extension helpers that test whether an assembly name matches another name, or the name read from
 * an assembly file at a path.
 */
using System.Reflection;

namespace UiPath.Studio.ProjectPackager.Packager.Services;

internal static class Extensions
{
    internal static bool Matches(this AssemblyName first, AssemblyName second)
    {
        return AssemblyName.ReferenceMatchesDefinition(first, second);
    }

    internal static bool Matches(this AssemblyName name, string assemblyPath)
    {
        return name.Matches(AssemblyName.GetAssemblyName(assemblyPath));
    }
}
