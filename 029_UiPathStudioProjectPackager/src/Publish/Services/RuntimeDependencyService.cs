/*
 * Maps a project's design-time package dependencies to the runtime packages that should ship, and
 * writes or deletes a Runtime.Mapping.json file. For each dependency, GetRuntimeDependencies reads
 * its mapping file and picks the matching runtime package, at the same version, from all project
 * packages. When there is no path, no mapping or no match, the dependency itself is used instead.
 * If any substitution happened and a legacy runtime package is still reachable in the dependency
 * graph, every substitution is discarded and the original dependencies are returned. The legacy
 * check walks transitive dependencies through the dependencies provider.
 */
using UiPath.NuGet;
using UiPath.Studio.Contracts.Project;

namespace UiPath.Studio.ProjectPackager.Publish.Services;

public sealed class RuntimeDependencyService : IRuntimeDependencyService
{
    private readonly IFileSystem _fileSystem;

    private readonly IRuntimeMappingReader _runtimeMappingReader;
    private readonly IProjectDependenciesProvider _projectDependenciesProvider;

    public RuntimeDependencyService(IFileSystem fileSystem, IRuntimeMappingReader runtimeMappingReader, IProjectDependenciesProvider projectDependenciesProvider)
    {
        _fileSystem = fileSystem;
        _runtimeMappingReader = runtimeMappingReader;
        _projectDependenciesProvider = projectDependenciesProvider;
    }

    public void CleanDependencyFile(string directory)
    {
        var runtimeMappingFilePath = _fileSystem.Path.Combine(directory, "Runtime.Mapping.json");

        // Only the file in the given directory is removed; it is the same file name that
        // CreateDependencyFile writes.
        _fileSystem.File.Delete(runtimeMappingFilePath);
    }

    public void CreateDependencyFile(PackProjectRequest designPackageRequest, Package runtimePackage)
    {
        var mapping = new RuntimeMappings
        {
            Mappings = new List<Mapping>
            {
                new()
                {
                    // The design package is recorded with the runtime package's version, not a
                    // version taken from the request.
                    DesignPackage = new ProjectPackage(designPackageRequest.PackageName, runtimePackage.Version),
                    RuntimePackages = new List<ProjectPackage>
                    {
                        new(runtimePackage.Id, runtimePackage.Version)
                    }
                }
            }
        };

        var jsonSettings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.None,
            Formatting = Formatting.Indented,
            NullValueHandling = NullValueHandling.Ignore,
        };

        // This is the target path despite its name, and it is written into the project directory.
        var fileContent = _fileSystem.Path.Combine(designPackageRequest.Project.ProjectDirectory, "Runtime.Mapping.json");
        _fileSystem.File.WriteAllText(fileContent, JsonConvert.SerializeObject(mapping, jsonSettings));
    }

    public IEnumerable<Package> GetRuntimeDependencies(IEnumerable<ProjectPackage> dependencies, IEnumerable<ProjectPackage> allPackages)
    {
        var legacyPackAssignment = false;
        // A set, so that dependencies mapping to the same runtime package are added only once.
        var runtimeDependencies = new HashSet<Package>();
        var projectPackages = allPackages.ToList();
        foreach (var package in dependencies)
        {
            if (package.FullPath == null)
            {
                // Possibly a runtime package
                runtimeDependencies.Add(package.ToPackage());
                continue;
            }

            var mappings = _runtimeMappingReader.GetMappings(package.FullPath);
            if (mappings.IsNullOrEmpty())
            {
                // Legacy package => no mapping file so all runtimes are required
                runtimeDependencies.Add(package.ToPackage());
                continue;
            }

            // Single throws when the mapping file has no entry, or several entries, for this
            // design id, and the exception leaves this method.
            var jsonRuntimePackages = mappings.Single(m => m.DesignPackage.Id.Equals(package.Id)).RuntimePackages;

            // For example, design package X 1.2.0 whose mapping lists X.Runtime.Windows and
            // X.Runtime.Portable: both are picked if the project holds them at 1.2.0.
            var projectRuntimePackages = projectPackages
                .Where(p => p.Version.Equals(package.Version) && jsonRuntimePackages.Any(jrp => jrp.Id.Equals(p.Id)))
                .ToList();

            var runtimePackage = projectRuntimePackages.FirstOrDefault();

            if (projectRuntimePackages.Count > 1)
            {
                // With several candidates, the Windows runtime wins. Otherwise the one
                // non-Portable candidate is taken, and Single throws if there is none or more than
                // one.
                runtimePackage = projectRuntimePackages.SingleOrDefault(p => p.Id.EndsWith(".Runtime.Windows")) ??
                        projectRuntimePackages.Single(p => !p.Id.EndsWith(".Runtime.Portable"));
            }

            if (runtimePackage is not null)
            {
                legacyPackAssignment = true;
                // The design dependency's runtime behavior is copied onto the chosen project
                // package, changing that object in place.
                runtimePackage.RuntimeBehavior = package.RuntimeBehavior;
            }

            runtimeDependencies.Add(runtimePackage is null ? package.ToPackage() : runtimePackage.ToPackage());
        }

        // The fallback applies only if a substitution was made and a legacy runtime package still
        // appears among the reachable dependencies.
        if (legacyPackAssignment && HasLegacyPackage(runtimeDependencies, dependencies))
        {
            return dependencies.Select(x => x.ToPackage());
        }

        return runtimeDependencies;
    }

    public IEnumerable<Package> GetRuntimeDependencies(IWorkflowProjectModel workflowProjectModel)
    {
        return GetRuntimeDependencies(workflowProjectModel.ReferencedPackages, workflowProjectModel.AllPackages);
    }

    private bool HasLegacyPackage(IEnumerable<Package> runtimeDependencies, IEnumerable<ProjectPackage> dependencies)
    {
        // Collects runtime-like ids reachable from the items, derives their design package names,
        // and then looks for any reachable package that carries such a name.
        var runtimeProjectItems = GetRuntimeProjectItems(runtimeDependencies, dependencies);
        var runtimePackageIdsSet = new HashSet<Package>();
        BuildPackageNamesSet(runtimePackageIdsSet, runtimeProjectItems, item => HasRuntimeLibraryExtension(item) || HasRuntimePackageExtension(item));

        var designPackagesNames = GetDesignPackageNames(new HashSet<string>(runtimePackageIdsSet.Select(p => p.Id)));
        var designPackagesIdsSet = new HashSet<Package>();
        BuildPackageNamesSet(designPackagesIdsSet, runtimeProjectItems, designPackagesNames.Contains);

        return designPackagesIdsSet.Any();
    }

    private static HashSet<string> GetDesignPackageNames(HashSet<string> runtimePackageIds)
    {
        var legacyPackNames = new HashSet<string>();

        foreach (var runtimePackageId in runtimePackageIds)
        {
            // "Foo.Library.Runtime" yields "Foo". Requiring index > 0 skips ids that start with
            // the suffix.
            var index = runtimePackageId.IndexOf(".Library.Runtime");

            // Add if legacy package
            if (index > 0)
            {
                legacyPackNames.Add(runtimePackageId.Remove(index));
                continue;
            }

            // Only the first runtime ending found in the id is used, because of the break.
            foreach (var extension in WorkflowProjectConstants.RuntimePackageEndings)
            {
                index = runtimePackageId.IndexOf(extension);

                // Add if legacy package
                if (index > 0)
                {
                    var withoutExtension = runtimePackageId.Remove(index);
                    // An id such as "UiPath.Mail" followed by a runtime ending becomes
                    // "UiPath.Mail.Activities". Prefixes without "UiPath." are kept as they are.
                    if (withoutExtension.StartsWith("UiPath.") && !withoutExtension.EndsWith(".Activities"))
                    {
                        withoutExtension += ".Activities";
                    }
                    legacyPackNames.Add(withoutExtension);
                    break;
                }
            }
        }

        return legacyPackNames;
    }

    private IEnumerable<Package> GetRuntimeProjectItems(IEnumerable<Package> runtimeDependencies, IEnumerable<ProjectPackage> dependencies)
    {
        var packages = new List<Package>();

        foreach (var dep in dependencies)
        {
            // Dependencies already resolved by id are kept as is. Otherwise the direct
            // dependencies are searched, first for a library runtime and then for a runtime
            // package.
            if (runtimeDependencies.Any(d => d.Id.Equals(dep.Id)))
            {
                packages.Add(new Package(dep.Id, dep.Version));
            }
            else
            {
                var depDependencies = _projectDependenciesProvider.GetDependencies(new Package(dep.Id, dep.Version)).ToArray();
                // The cast to a nullable Package makes FirstOrDefault return null rather than a
                // default struct when nothing matches.
                var legacyItem = (from p in depDependencies where HasRuntimeLibraryExtension(p.Id) select p).Cast<Package?>().FirstOrDefault();
                if (legacyItem != null)
                {
                    packages.Add(legacyItem.Value);
                    continue;
                }

                var runtimePackageItem = (from p in depDependencies where HasRuntimePackageExtension(p.Id) select p).Cast<Package?>().FirstOrDefault();
                if (runtimePackageItem.HasValue)
                {
                    packages.Add(runtimePackageItem.Value);
                }
            }
        }

        return packages;
    }

    private static bool HasRuntimeLibraryExtension(string name)
    {
        return name.EndsWith(".Library.Runtime");
    }

    private static bool HasRuntimePackageExtension(string name)
    {
        return WorkflowProjectConstants.RuntimePackageEndings.Any(name.EndsWith);
    }

    private void BuildPackageNamesSet(HashSet<Package> packageIds, IEnumerable<Package> references, Func<string, bool> filter)
    {
        foreach (var package in references)
        {
            if (filter(package.Id))
            {
                packageIds.Add(package);
            }

            // The walk descends into every transitive dependency, and the filter is applied at
            // each level.
            var dependencies = _projectDependenciesProvider.GetDependencies(package);
            BuildPackageNamesSet(packageIds, dependencies, filter);
        }
    }
}
