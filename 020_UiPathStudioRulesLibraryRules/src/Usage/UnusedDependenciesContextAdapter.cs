/*
 * Works out which project dependencies look unused. Each dependency is copied into a
 * PackageWithDependencies holding its name and assemblies. The resolver receives both analysed and
 * skipped workflows plus the code source files. The packages it returns are mapped back to the
 * project's own IDependency objects by name. Entries named in the object browser's library paths
 * or registered dependencies are then removed, so the object browser's use keeps a package off the
 * result.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.Workflow.CodeAnalysis.UnusedPackagesResolver;
using UiPath.Studio.Workflow.CodeAnalysis.UnusedPackagesResolver.Models;

namespace UiPath.Studio.RulesLibrary.Rules.Usage;

[SuppressMessage("ReSharper", "InvertIf")]
[SuppressMessage("ReSharper", "SuggestVarOrType_Elsewhere")]
[SuppressMessage("ReSharper", "SuggestVarOrType_SimpleTypes")]
internal static class UnusedDependenciesContextAdapter
{
    public static async Task<IReadOnlyCollection<IDependency>> GetUnusedDependencies(IProjectModel projectModel)
    {
        IUnusedPackagesResolver resolver = new UnusedPackagesResolver();
        
        List<PackageWithDependencies> serializedDependencies = SerializeProjectPackages(projectModel.Dependencies);
        // Skipped workflows are passed to the resolver as well, so usage inside them is also
        // considered.
        var workflows = projectModel.Workflows.Concat(projectModel.SkippedWorkflows).ToList();
        
        // CancellationToken.None means this resolution cannot be cancelled from here.
        List<PackageWithDependencies> remainedPackages = await resolver.GetUnusedPackages(workflows, projectModel.CodeSourceFiles, serializedDependencies, CancellationToken.None);
        
        // Mapping back by name keeps the original IDependency objects in project order and drops
        // resolver entries not in the project. For example, project {A, B, C} with resolver output
        // {C, A} gives [A, C].
        List<IDependency>  deserializedDependencies = DeserializeProjectPackages(projectModel.Dependencies, remainedPackages);
        
        if (projectModel.ObjectBrowserSummary?.LibraryPaths != null)
        {
            IReadOnlyCollection<string> usedByObjectBrowser =  projectModel.ObjectBrowserSummary.LibraryPaths;
            
            // This is an exact name match against the entries in LibraryPaths. A dependency whose
            // name equals one of them is treated as used and removed.
            deserializedDependencies.RemoveAll(p => usedByObjectBrowser?.Contains(p.Name) ?? false);
        }
        
        if (projectModel.ObjectBrowserSummary?.RegisteredObjectBrowserDependencies?.Count > 0)
        {
            // A dependency is removed when any registered object-browser dependency has the same
            // name.
            deserializedDependencies.RemoveAll(p => projectModel.ObjectBrowserSummary.RegisteredObjectBrowserDependencies.Any(m => m.Name == p.Name));
        }
        
        return deserializedDependencies.AsReadOnly();
    }
    
    private static List<PackageWithDependencies> SerializeProjectPackages(IReadOnlyCollection<IDependency> assemblies)
    {
        return assemblies.Select(assembly => new PackageWithDependencies
        {
            Name = assembly.Name,
            Assemblies = assembly.Assemblies
        }).ToList();
    }
    
    private static List<IDependency> DeserializeProjectPackages(
        IReadOnlyCollection<IDependency> assemblies, 
        List<PackageWithDependencies> packages)
    {
        // For each project dependency, this scans the whole returned list, so the cost grows with
        // both counts multiplied together.
        return assemblies
            .Where(assembly => packages.Any(package => package.Name == assembly.Name))
            .ToList();
    }
}
