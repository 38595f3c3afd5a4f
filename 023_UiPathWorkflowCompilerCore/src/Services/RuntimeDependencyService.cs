/*
 * Maps a project's design-time package references to runtime packages, using the mapping data read
 * for each locally present package. It can also write or delete a Runtime.Mapping.json file. Each
 * mapped reference is swapped for a runtime package of the same version. If any swap happened and
 * the dependency graph still holds a design package matching a detected runtime package, the
 * original references are returned instead.
 */
using System.IO.Abstractions;
using UiPath.NuGet;
using UiPath.Project;
using UiPath.Shared;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Packaging;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.Workflow.Shared.Interfaces;
using UiPath.Studio.Workflow.Shared.Utilities;

namespace UiPath.WorkflowCompiler.Core.Services;

public sealed class RuntimeDependencyService : IRuntimeDependencyService
{
    private readonly IFileSystem _fileSystem;
    private readonly IRuntimeMappingReader _runtimeMappingReader;
    private readonly IProjectDependenciesProvider _projectDependenciesProvider;

    public RuntimeDependencyService(
        IFileSystem fileSystem,
        IRuntimeMappingReader runtimeMappingReader,
        IProjectDependenciesProvider projectDependenciesProvider)
    {
        _fileSystem = fileSystem;
        _runtimeMappingReader = runtimeMappingReader;
        _projectDependenciesProvider = projectDependenciesProvider;
    }

    public void CleanDependencyFile(string directory)
    {
        // Uses the same file name CreateDependencyFile writes, so the two stay paired.
        var FilePath = _fileSystem.Path.Combine(directory, "Runtime.Mapping.json");
        _fileSystem.File.Delete(FilePath);
    }

    public void CreateDependencyFile(CreateRuntimeFileArgs args)
    {
        // Builds exactly one mapping, from one design package to one runtime package, both with
        // RuntimeBehavior.None; WriteAllText replaces any existing file.
        var content = new RuntimeMappings
        {
            Mappings = new List<Mapping> {
                new Mapping
                {
                    DesignPackage = new ProjectPackage(args.PackageName, args.PackageVersion, RuntimeBehavior.None),
                    RuntimePackages = new List<ProjectPackage> {
                        new ProjectPackage(args.RuntimePackageName, args.RuntimePackageVersion, RuntimeBehavior.None),
                    }
                }
            }
        };
        var FilePath = _fileSystem.Path.Combine(args.DestinationDirectory, "Runtime.Mapping.json");
        _fileSystem.File.WriteAllText(FilePath, JsonDesignDataParser.SerializeObject(content));
    }

    public IEnumerable<Package> GetRuntimeDependencies(IEnumerable<ProjectPackage> dependencies, IEnumerable<ProjectPackage> allPackages)
    {
        bool changedPackageRuntime = false;
        HashSet<Package> runtimeDependencies = new();
        foreach (var package in dependencies)
        {
            // A reference with no local path has no mapping data to read, so it passes through
            // unchanged.
            if (package.FullPath == null)
            {
                runtimeDependencies.Add(package.ToPackage());
                continue;
            }

            var dependencyMappings = _runtimeMappingReader.GetMappings(package.FullPath);
            if (dependencyMappings.IsNullOrEmpty())
            {
                runtimeDependencies.Add(package.ToPackage());
                continue;
            }

            // Single throws unless the mapping data holds exactly one entry for this package id.
            var jsonRuntimePackages = dependencyMappings.Single(m => m.DesignPackage.Id.Equals(package.Id)).RuntimePackages;
            // A candidate must have an id listed in the mapping and the exact version of the
            // design reference.
            var runtimeCandidates = allPackages
                .Where(p => p.Version.Equals(package.Version) && jsonRuntimePackages.Any(jrp => jrp.Id.Equals(p.Id)));

            // runtimeCandidates is lazy, so Count and the lookups below each re-run the filter.
            var runtimePackage = runtimeCandidates.FirstOrDefault();

            // With several candidates, a .Runtime.Windows one wins; otherwise exactly one
            // non-Portable one must remain or Single throws. For example, X.Runtime.Windows plus
            // X.Runtime.Portable gives X.Runtime.Windows.
            if (runtimeCandidates.Count() > 1)
            {
                runtimePackage = runtimeCandidates.SingleOrDefault(p => p.Id.EndsWith(".Runtime.Windows"));
                runtimePackage ??= runtimeCandidates.Single(p => !p.Id.EndsWith(".Runtime.Portable"));
            }

            if (runtimePackage != null)
            {
                changedPackageRuntime = true;
                // The reference's runtime behavior is written onto the candidate object taken from
                // allPackages.
                runtimePackage.RuntimeBehavior = package.RuntimeBehavior;
            }

            // The hash set keeps a package once even if several references resolve to it.
            runtimeDependencies.Add(runtimePackage == null ? package.ToPackage() : runtimePackage.ToPackage());
        }

        // All swaps are discarded when the legacy check succeeds, not just the one that triggered
        // it.
        if (changedPackageRuntime && HasLegacyPackage(runtimeDependencies, dependencies))
        {
            return dependencies.Select(x => x.ToPackage());
        }

        return runtimeDependencies;
    }

    public IEnumerable<Package> GetRuntimeDependencies(IWorkflowProjectModel workflowProjectModel)
    {
        // Feeds the model's referenced packages as the inputs and all its packages as the
        // candidate pool.
        return GetRuntimeDependencies(workflowProjectModel.ReferencedPackages, workflowProjectModel.AllPackages);
    }

    private bool HasLegacyPackage(IEnumerable<Package> runtimeDependencies, IEnumerable<ProjectPackage> dependencies)
    {
        // Collects the runtime packages reachable from the project items and derives their design
        // package names. It then reports whether any package in the graph has one of those names.
        IEnumerable<Package> allDependencies = GetRuntimeProjectItems(runtimeDependencies, dependencies);

        HashSet<Package> libraries = new();
        BuildPackageNamesSet(libraries, allDependencies, item => HasRuntimeLibraryExtension(item) || HasRuntimePackageExtension(item));

        var ldps = GetDesignPackageNames(new HashSet<string>(libraries.Select(p => p.Id)));

        HashSet<Package> designPackages = new();
        BuildPackageNamesSet(designPackages, allDependencies, item => ldps.Contains(item));

        return designPackages.Any();
    }

    private static HashSet<string> GetDesignPackageNames(HashSet<string> runtimePackageIds)
    {
        var ldps = new HashSet<string>();

        foreach (var item in runtimePackageIds)
        {
            // IndexOf finds the first occurrence anywhere, not only a suffix; for example,
            // Foo.Library.Runtime gives Foo. Index 0 is ignored because nothing would remain.
            int index = item.IndexOf(".Library.Runtime");
            if (index > 0)
            {
                ldps.Add(item.Remove(index));
                continue;
            }
            foreach (var runtimePackageEnding in WorkflowProjectConstants.RuntimePackageEndings)
            {
                index = item.IndexOf(runtimePackageEnding);
                if (index > 0)
                {
                    var name = item.Remove(index);
                    // For example, UiPath.X plus a runtime ending becomes UiPath.X.Activities;
                    // non-UiPath names keep the bare prefix.
                    if (name.StartsWith("UiPath.") && !name.EndsWith(".Activities"))
                    {
                        name += ".Activities";
                    }
                    ldps.Add(name);
                    // Only the first matching ending, in RuntimePackageEndings order, is applied.
                    break;
                }
            }
        }

        return ldps;
    }

    private IEnumerable<Package> GetRuntimeProjectItems(IEnumerable<Package> runtimeDependencies, IEnumerable<ProjectPackage> dependencies)
    {
        List<Package> results = new();
        foreach (var dep in dependencies)
        {
            if (runtimeDependencies.Any(d => d.Id.Equals(dep.Id)))
            {
                results.Add(new Package(dep.Id, dep.Version));
                continue;
            }

            var dependenciesOfDep = _projectDependenciesProvider.GetDependencies(new Package(dep.Id, dep.Version)).ToArray();
            // The cast to nullable lets FirstOrDefault return null rather than a default Package
            // when nothing matches.
            var runtimeLibraries = dependenciesOfDep.Where(p => HasRuntimeLibraryExtension(p.Id)).Cast<Package?>().FirstOrDefault();
            if (runtimeLibraries.HasValue)
            {
                results.Add(runtimeLibraries.Value);
                continue;
            }

            var runtimePackages = dependenciesOfDep.Where(p => HasRuntimePackageExtension(p.Id)).Cast<Package?>().FirstOrDefault();
            if (runtimePackages.HasValue)
            {
                results.Add(runtimePackages.Value);
            }
        }

        return results;
    }

    private static bool HasRuntimeLibraryExtension(string name) => name.EndsWith(".Library.Runtime");

    private static bool HasRuntimePackageExtension(string name) => WorkflowProjectConstants.RuntimePackageEndings.Any(name.EndsWith);

    private void BuildPackageNamesSet(HashSet<Package> packageIds, IEnumerable<Package> references, Func<string, bool> filter)
    {
        foreach (var reference in references)
        {
            if (filter(reference.Id))
            {
                packageIds.Add(reference);
            }

            var deps = _projectDependenciesProvider.GetDependencies(reference);
            BuildPackageNamesSet(packageIds, deps, filter);
        }
    }
}
