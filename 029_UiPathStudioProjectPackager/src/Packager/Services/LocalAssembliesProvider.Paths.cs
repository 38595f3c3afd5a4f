using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UiPath.Studio.Contracts.Project;

namespace UiPath.Studio.ProjectPackager.Packager.Services;

public partial class LocalAssembliesProvider
{
    /// <summary>
    /// The path of the assembly of that name among the project's assemblies and the platform's
    /// design-time files for its packages; null where there is none.
    /// </summary>
    public string GetAssemblyPath(AssemblyName assemblyName) =>
        _lazyAssemblyNameToPath.Value.TryGetValue(assemblyName, out var path) ? path : null;

    private Dictionary<AssemblyName, string> GetCachedAssemblyNames()
    {
        var paths = (_project.GetAssemblies(AssemblySource.All) ?? Array.Empty<string>())
            .Concat(_platformPackageInfoService.GetDesignTimePackages(_project.TargetFramework, _project.AllPackages).SelectMany(p => p.Files));

        // The first file found for a name wins: the project's own before the platform's.
        var assemblies = new Dictionary<AssemblyName, string>(_comparer);
        foreach (var path in paths.Where(p => p.EndsWith(".dll", StringComparison.OrdinalIgnoreCase) && _fileSystem.File.Exists(p)))
        {
            var name = TryGetAssemblyName(path);
            if (name != null)
            {
                assemblies.TryAdd(name, path);
            }
        }

        return assemblies;
    }
}
