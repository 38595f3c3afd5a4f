/*
 * Compares assembly names with AssemblyName.ReferenceMatchesDefinition and hashes on the simple
 * name alone, treating a null name as empty.
 */
using System.Collections.Generic;
using System.Reflection;

namespace UiPath.Studio.ProjectPackager.Packager.Services;

internal class AssemblyNamesComparer : IEqualityComparer<AssemblyName>
{
    public bool Equals(AssemblyName first, AssemblyName second)
    {
        return AssemblyName.ReferenceMatchesDefinition(first, second);
    }

    public int GetHashCode(AssemblyName name)
    {
        return (name.Name ?? string.Empty).GetHashCode();
    }
}
