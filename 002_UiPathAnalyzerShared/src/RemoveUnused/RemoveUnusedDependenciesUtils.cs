/*
 * Builds an ObjectBrowserContext that links a project's top-level packages to the packages they
 * pull in. It works either from a Studio project item tree or from package references plus a
 * restore result. Both entry points first flatten each top-level dependency into a set of
 * sub-dependencies that also contains the top-level package itself. Every pair is then folded into
 * two mappings: sub-dependency name to the top-level names leading to it, and top-level name to
 * its resolved sub-dependencies. The caller's predicate separately selects the packages for the
 * object browser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UiPath.Analyzer.Shared.Models;
using UiPath.Studio.App.Desktop.ProjectItems;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Packaging;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.Workflow.Shared.Project;

namespace UiPath.Analyzer.Shared.RemoveUnused
{
    // ReSharper disable once MemberCanBePrivate.Global
    public static class RemoveUnusedDependenciesUtils
    {
        /// <param name="project">The project context.</param>
        /// <param name="isObjectBrowserLibrary">Method that returns true if the package needs to be evaluated in the object browser.</param>
        /// <returns><see cref="ObjectBrowserContext"/></returns>
        public static ObjectBrowserContext GetObjectBrowserContext(IWorkflowProjectModel project, Predicate<ProjectPackage> isObjectBrowserLibrary)
        {
            var topLevelDependencyMapping = new Dictionary<string, IReadOnlyList<string>>();
            var projectPackageMapping = new Dictionary<string, IReadOnlyList<string>>();
            // A project without a root yields null here, which becomes an empty list, so both
            // mappings come back empty.
            var topLevelDependencies = GetTopLevelDependencies(project) ?? new List<TopLevelDependency>();

            // resolve transitive dependencies: make a mapping package name - all the packages that are leading to it. eg. dict[A] = [L1, ... Ln] where Ln -> A
            // resolve dependency mapping L1..Ln -> theirs resolved dependencies
            foreach (var topLevelDependency in topLevelDependencies)
            foreach (var subDependency in topLevelDependency.FlatDependencies)
            {
                // Example: top-level A with flat set {A, B} and top-level C with {C, B}, all
                // resolved, give ProjectPackageMapping A->[A], B->[A, C], C->[C] and
                // TopLevelDependencyMapping A->[A, B], C->[C, B].
                AddSubdependencyToTopLevelMapping(topLevelDependency.Name, subDependency.Name, projectPackageMapping);
                AddTopLevelDependencyToResolvedSubDepedencyMapping(topLevelDependency.Name, subDependency, topLevelDependencyMapping);
            }

            // The object browser packages come straight from the project's AllPackages through the
            // predicate, independent of the two mappings.
            return new ObjectBrowserContext
            {
                ProjectPackageMapping = projectPackageMapping,
                TopLevelDependencyMapping = topLevelDependencyMapping,
                ObjectBrowserPackages = project.AllPackages.Where(p => isObjectBrowserLibrary(p)).ToArray(),
            };
        }

        /// <param name="packageReferences">The package references.</param>
        /// <param name="projectRestoreResult">The project restore result.</param>
        /// <param name="isObjectBrowserLibrary">Method that returns true if the package needs to be evaluated in the object browser.</param>
        /// <returns><see cref="ObjectBrowserContext"/></returns>
        public static ObjectBrowserContext GetObjectBrowserContext(PackageReference[] packageReferences, IProjectRestoreContext projectRestoreResult, Predicate<ProjectPackage> isObjectBrowserLibrary)
        {
            var topLevelDependencyMapping = new Dictionary<string, IReadOnlyList<string>>();
            var projectPackageMapping = new Dictionary<string, IReadOnlyList<string>>();
            // Null when there are no references or nothing was restored, and the empty fallback
            // then gives empty mappings.
            var topLevelDependencies = GetTopLevelDependencies(packageReferences, projectRestoreResult) ?? new List<TopLevelDependency>();

            // resolve transitive dependencies: make a mapping package name - all the packages that are leading to it. eg. dict[A] = [L1, ... Ln] where Ln -> A
            // resolve dependency mapping L1..Ln -> theirs resolved dependencies
            foreach (var topLevelDependency in topLevelDependencies)
            foreach (var subDependency in topLevelDependency.FlatDependencies)
            {
                AddSubdependencyToTopLevelMapping(topLevelDependency.Name, subDependency.Name, projectPackageMapping);
                AddTopLevelDependencyToResolvedSubDepedencyMapping(topLevelDependency.Name, subDependency, topLevelDependencyMapping);
            }

            // Restored packages are rewrapped as ProjectPackage so the same predicate can judge
            // them, and a null Packages collection gives an empty array.
            return new ObjectBrowserContext
            {
                ProjectPackageMapping = projectPackageMapping,
                TopLevelDependencyMapping = topLevelDependencyMapping,
                ObjectBrowserPackages = projectRestoreResult.Packages
                                                            ?.Select(
                                                                p => new ProjectPackage
                                                                {
                                                                    Id = p.Package.Id, 
                                                                    FullPath = p.FullPath, 
                                                                    Assemblies = p.Assemblies
                                                                })
                                                            .Where(p => isObjectBrowserLibrary(p))
                                                            .ToArray()
                                     ?? Array.Empty<ProjectPackage>(),
            };
        }

        /// <summary>
        /// Builds one TopLevelDependency per package reference. Each pairs the package with its
        /// direct dependencies from the restore result plus the package itself. Nested dependencies
        /// are not walked here.
        /// </summary>
        private static List<TopLevelDependency> GetTopLevelDependencies(PackageReference[] packageReferences, IProjectRestoreContext projectRestoreResult)
        {
            if (packageReferences is not { Length: > 0 }
                || projectRestoreResult.Packages is not { Count: > 0 })
            {
                return null;
            }

            var topLevelDependencies = new List<TopLevelDependency>();
            // With no unresolved set, every dependency counts as resolved.
            var unresolvedPackages = projectRestoreResult.UnresolvedPackages ?? new HashSet<string>();
            foreach (var topLevelPackage in packageReferences)
            {
                // The dependency version is passed as both minimum and resolved version, so only
                // the unresolved set can keep an entry out of TopLevelDependencyMapping. The
                // top-level package is appended last, so it also maps to itself.
                var flatDependencies = (projectRestoreResult.Packages
                                                           .FirstOrDefault(p => p.Package.Id == topLevelPackage.Name)
                                                           .Dependencies ?? [])
                                                           .Select(
                                                               d => new SubDependency(
                                                                   d.Id,
                                                                   d.Version,
                                                                   d.Version,
                                                                   !unresolvedPackages.Contains(d.Id)))
                                                           .Concat(new[] { new SubDependency(topLevelPackage.Name, topLevelPackage.Version, topLevelPackage.Version, !unresolvedPackages.Contains(topLevelPackage.Name)) })
                                                           .ToList()
                                                           .AsReadOnly();
                topLevelDependencies.Add(new TopLevelDependency(topLevelPackage.Name, flatDependencies));
            }

            return topLevelDependencies;
        }

        /// <summary>
        /// Records that topLevelDepName leads to subDepName. The first name is stored as a
        /// one-element array. Each later name replaces the value with a copied list plus the new
        /// name, because an IReadOnlyList value cannot be appended to.
        /// </summary>
        private static void AddSubdependencyToTopLevelMapping(
            string topLevelDepName,
            string subDepName,
            IDictionary<string, IReadOnlyList<string>> projectPackageMapping)
        {
            if (!projectPackageMapping.TryGetValue(subDepName, out var topLevelDependencies))
            {
                projectPackageMapping.Add(subDepName, new[] { topLevelDepName });
                return;
            }

            projectPackageMapping[subDepName] = new List<string>(topLevelDependencies) { topLevelDepName };
        }

        private static void AddTopLevelDependencyToResolvedSubDepedencyMapping(
            string topLevelDepName,
            SubDependency subDep,
            IDictionary<string, IReadOnlyList<string>> topLevelMapping)
        {
            // Skips sub-dependencies explicitly marked unresolved, or whose known minimum version
            // differs from the resolved one, such as minimum 1.0 resolved to 1.2. A null
            // IsResolved or a null MinVersion does not exclude an entry.
            if (subDep.IsResolved == false || (subDep.MinVersion != null && subDep.MinVersion != subDep.ResolvedVersion))
            {
                return;
            }

            // Grows the value the same way as AddSubdependencyToTopLevelMapping: an array at
            // first, then a copied list.
            if (!topLevelMapping.TryGetValue(topLevelDepName, out var resolvedDeepDependencies))
            {
                topLevelMapping.Add(topLevelDepName, new[] { subDep.Name });
                return;
            }

            topLevelMapping[topLevelDepName] = new List<string>(resolvedDeepDependencies) { subDep.Name };
        }

        /// <summary>
        /// Treats the project tree as root, then the folders directly under it, then their children
        /// as the top-level dependencies. Non-folder items directly under the root are ignored.
        /// </summary>
        private static List<TopLevelDependency> GetTopLevelDependencies(IWorkflowProjectModel project)
        {
            var root = project?.Root;
            if (root == null)
            {
                return null;
            }

            var libsDependencies = (root.GetChildren() ?? Array.Empty<IProjectItem>())
                                   .Where(p => p.ProjectItemType == ProjectItemType.Folder)
                                   .SelectMany(c => c.GetChildren());

            var topLevelDependencies = new List<TopLevelDependency>();
            foreach (var topLevelDependency in libsDependencies)
            {
                var flatDependencies = GetDependenciesRecursive(topLevelDependency);
                topLevelDependencies.Add(new TopLevelDependency(topLevelDependency.Name, flatDependencies));
            }

            return topLevelDependencies;
        }

        /// <summary>
        /// Depth-first walk that returns the item and all its descendants as SubDependency records.
        /// An item without a name contributes nothing, and its children are not visited.
        /// </summary>
        private static HashSet<SubDependency> GetDependenciesRecursive(IProjectItem projectItem)
        {
            var res = new HashSet<SubDependency>();
            if (projectItem?.Name == null)
            {
                return res;
            }

            // Only DependencyProjectItem supplies version and resolution data. Other items get
            // nulls, which the resolved-mapping filter lets through.
            if (projectItem is DependencyProjectItem d)
            {
                res.Add(new SubDependency(projectItem.Name, d.MinRequiredVersion, d.ResolvedVersion, d.IsResolved));
            }
            else
            {
                res.Add(new SubDependency(projectItem.Name));
            }

            var projectItemChildren = projectItem.GetChildren() ?? Array.Empty<IProjectItem>();
            // Records compare by value, so identical entries reached through different branches
            // collapse into one. The same name with different versions stays as separate entries.
            foreach (var child in projectItemChildren)
            foreach (var dep in GetDependenciesRecursive(child))
            {
                res.Add(dep);
            }

            return res;
        }

        /// <summary>
        /// IsResolved has three states, and null means unknown, which
        /// AddTopLevelDependencyToResolvedSubDepedencyMapping treats like resolved.
        /// </summary>
        private sealed record SubDependency(
            string Name, 
            string MinVersion = null, 
            string ResolvedVersion = null, 
            bool? IsResolved = null);

        /// <summary>
        /// FlatDependencies holds the package itself along with the dependencies gathered for it.
        /// </summary>
        private sealed record TopLevelDependency(string Name, IReadOnlyCollection<SubDependency> FlatDependencies);
    }
}
