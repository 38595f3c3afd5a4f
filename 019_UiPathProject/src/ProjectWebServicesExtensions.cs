/*
 * Builds the local paths where a web service's compiled assembly is stored: <local
 * data>/Web/<short id>/<name>.dll. Both the string overloads and the project overloads build the
 * same path, and the project overloads start from the project's LocalDataDirectory.
 */
using System.IO;
using System.Linq;

namespace UiPath.Project;

public static class ProjectWebServicesExtensions
{
    public const int UniqueReferenceDirectoryPrefixLength = 7;

    public static string GetWebAssemblyPath(this IWorkflowProject project, string uniqueReference, string name)
    {
        return GetWebAssemblyPath(project.LocalDataDirectory, uniqueReference, name);
    }

    public static string GetWebAssemblyPath(this string localDdataDirectory, string uniqueReference, string name)
    {
        return Path.Combine(GetWebAssemblyDirectory(localDdataDirectory, uniqueReference), name + ".dll");
    }

    public static string GetWebAssemblyDirectory(this IWorkflowProject project, string uniqueReference)
    {
        return GetWebAssemblyDirectory(project.LocalDataDirectory, uniqueReference);
    }

    public static string GetWebAssemblyDirectory(this string localDataDirectory, string uniqueReference)
    {
        return Path.Combine(localDataDirectory, "Web", GetShortVersionForUniqueReference(uniqueReference));
    }

    public static string GetShortVersionForUniqueReference(string uniqueReference)
    {
        // Keeps only the first seven letters or digits. For example, "ab-12-cd-34-ef" gives
        // "ab12cd3", and a reference with fewer than seven such characters gives a shorter folder
        // name.
        return new(uniqueReference.Where(char.IsLetterOrDigit).Take(UniqueReferenceDirectoryPrefixLength).ToArray());
    }
}
