/*
 * Builds the tree of package dependencies of a workflow project and flattens it into an IPC form.
 * GetDependencies starts from the children of the root's reference collections and recurses
 * through each item's children, resolving names against the project's package list.
 * WrapDependenciesForIpc then walks that tree into a map from each package Id to the Ids of its
 * direct dependencies.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Ipc;
using UiPath.Studio.Contracts.Packaging;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.Plugin.Workflow.Shared;

namespace UiPath.Studio.JitAssemblyCompiler.Services;

internal class PackageDependencyIpcUtils
{
    private readonly IWorkflowProjectModel _workflowProjectModel;

    /// <summary>
    /// Ctor
    /// </summary>
    public PackageDependencyIpcUtils(
        IWorkflowProjectModel workflowProjectModel)
    {
        _workflowProjectModel = workflowProjectModel;
    }

    /// <summary>
    /// Calculate project dependencies for the current <see cref="IWorkflowProjectModel"/>.
    /// </summary>
    /// <returns>Calculated dependencies.</returns>
    public IReadOnlyCollection<ParentDependency> GetDependencies()
    {
        var rootDependencies = _workflowProjectModel.Root?
            .GetChildren()
            .Where(p => p.ProjectItemType == ProjectItemType.ReferenceCollection)
            .SelectMany(c => c.GetChildren())
        ?? [];
        // A fresh context for each call means the package lookup and the memo map reflect the
        // project's current packages.
        return GetDependenciesRecursive(rootDependencies, new(_workflowProjectModel)).AsReadOnly();
    }

    private List<ParentDependency> GetDependenciesRecursive(IEnumerable<IProjectItem>? projectItems, GetDependenciesContext context)
    {
        var dependencies = new List<ParentDependency>();
        if (projectItems is null)
        {
            return dependencies;
        }
        foreach (var projectItem in projectItems)
        {
            // References with no matching package Id are skipped together with their whole
            // subtree.
            if (!context.ProjectPackages.TryGetValue(projectItem.Name, out var package))
            {
                Trace.TraceWarning($"GetDependencies: package {projectItem.Name} is not available (restore most likely failed).");
                continue;
            }
            var parentDependency = new ParentDependency
            {
                Package = package,
            };
            // Results are memoized by name, so a package reached from several parents is expanded
            // once and those parents share one list instance.
            if (!context.DependencyMap.TryGetValue(projectItem.Name, out var nestedDependencies))
            {
                nestedDependencies = GetDependenciesRecursive(projectItem.GetChildren(), context);
                context.DependencyMap[projectItem.Name] = nestedDependencies;
            }
            parentDependency.PackageDependencies = nestedDependencies;
            dependencies.Add(parentDependency);
        }

        return dependencies;
    }

    public IpcProjectDependencies WrapDependenciesForIpc()
    {
        var dependencies = GetDependencies();
        var result = new IpcProjectDependencies
        {
            Packages = _workflowProjectModel.AllPackages.ToList(),
        };
        var cache = new Dictionary<string, IReadOnlyCollection<IpcPackageDependencies>?>();
        // Example: top-level A depends on B and C, and C depends on B. The cache means B is
        // wrapped only once. The map ends with A to [B, C], C to [B] and B to [], and Dependencies
        // is [A].
        IpcPackageDependencies WrapDependency(ParentDependency dependency)
        {
            var name = dependency.Package?.Id;

            var ret = new IpcPackageDependencies() { Package = name };
            result.DependencyMap[name] = ret;
            if (!cache.TryGetValue(name, out var packageDependencies))
            {
                packageDependencies = dependency.PackageDependencies?.Select(WrapDependency).ToList();
                cache[name] = packageDependencies;
            }
            // The recursion always assigns PackageDependencies, so the cached list is never null
            // at this point.
            ret.Dependencies = packageDependencies!.Select(p => p.Package).ToList();
            return ret;
        }
        var packages = dependencies
            .Select(WrapDependency)
            .ToList();
        result.Dependencies = packages.Select(d => d.Package).ToList();
        return result;
    }

    private class GetDependenciesContext
    {
        /// <summary>
        /// The lookup is keyed by package Id, and duplicate Ids in AllPackages make ToDictionary
        /// throw.
        /// </summary>
        public GetDependenciesContext(IWorkflowProjectModel project) => ProjectPackages = project.AllPackages.ToDictionary(p => p.Id);
        public Dictionary<string, ProjectPackage> ProjectPackages { get; }
        public Dictionary<string, List<ParentDependency>> DependencyMap { get; } = [];
    }
}
