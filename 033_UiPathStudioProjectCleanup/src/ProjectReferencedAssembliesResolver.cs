/*
 * Works out which assemblies are relevant to a project's workflows. GetReferencedAssemblies merges
 * core assemblies from the execution install directory, the requested assemblies and the project's
 * referenced assemblies, each widened by one level of direct dependencies. The project-reference
 * part is cached and rebuilt under a lock only when the project's reference list changes.
 * GetValidAssembliesNames turns names into the simple names of assemblies that MetadataHelper can
 * resolve.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using UiPath.Activities.Contracts;
using UiPath.Constants;
using UiPath.Shared.Extensions;
using UiPath.Studio.Contracts;
using UiPath.Studio.Workflow.CodeAnalysis;

namespace UiPath.Studio.ProjectCleanup
{
    internal class ProjectReferencedAssembliesResolver : IProjectReferencedAssembliesResolver
    {
        /// <summary>
        /// Comma-joined project reference list from the last rebuild, compared against the current
        /// list to decide whether the cache is stale.
        /// </summary>
        private string _referencedAssembliesKey;
        private IReadOnlyCollection<Assembly> _referencedAssemblies;

        private readonly object _lock = new object();
        private readonly IProjectWrapper _projectWrapper;
        private readonly IFileSystem _fileSystem;

        public ProjectReferencedAssembliesResolver(IProjectWrapper projectWrapper, IFileSystem fileSystem)
        {
            _projectWrapper = projectWrapper;
            _fileSystem = fileSystem;
        }

        public IEnumerable<string> GetValidAssembliesNames(IEnumerable<string> assembliesNames)
        {
            // Unresolvable names are dropped; a resolved assembly without a simple name yields an
            // empty string.
            return GetValidAssemblies(assembliesNames)
                .Select(a => a.GetName().Name ?? string.Empty);
        }

        private IEnumerable<Assembly> GetValidAssemblies(IEnumerable<string> assembliesNames)
        {
            // Every unresolved name maps to null, so Distinct collapses them into one null, which
            // the filter then removes.
            return assembliesNames
                .Select(n => MetadataHelper.GetAssemblyByName(n))
                .Distinct()
                .Where(a => a != null);
        }

        public async Task<IEnumerable<Assembly>> GetReferencedAssemblies(IEnumerable<string> requestedAssembliesNames)
        {
            var referencedAssemblies = await _projectWrapper.GetReferencedAssemblies();

            // Project reference paths are matched only against assemblies already loaded in this
            // AppDomain; nothing is loaded from disk, and unmatched paths become null.
            var loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies();

            // Must run before the return below, which reads the cached _referencedAssemblies.
            RefreshReferencedAssemblies(referencedAssemblies, loadedAssemblies);

            var requestedAssemblies = GetValidAssemblies(requestedAssembliesNames);

            // Dependency expansion is applied here only to install-directory and requested
            // assemblies, since the cached set was expanded when it was built.
            return GetAssembliesWithDependencies(GetAssembliesInInstallDirectory(loadedAssemblies)
                    .Union(requestedAssemblies)
                    .ToList())
                .Union(_referencedAssemblies)
                .Distinct();
        }

        private void RefreshReferencedAssemblies(IReadOnlyCollection<string> referencedAssemblies, IReadOnlyCollection<Assembly> loadedAssemblies)
        {
            lock (_lock)
            {
                // The key depends on order, so the same paths in a different order still trigger a
                // rebuild.
                var assembliesKey = string.Join(",", referencedAssemblies);
                if (assembliesKey == _referencedAssembliesKey)
                {
                    return;
                }

                _referencedAssembliesKey = assembliesKey;

                var assemblies = referencedAssemblies
                    .Select(a => GetAssemblyByLocation(a, loadedAssemblies))
                    .Union(GetDefaultAssemblies());

                // Stored as a materialized set so later reads do not re-run the path matching.
                _referencedAssemblies = GetAssembliesWithDependencies(assemblies);
            }
        }

        private IEnumerable<Assembly> GetAssembliesInInstallDirectory(IReadOnlyCollection<Assembly> loadedAssemblies)
        {
            var installDir = _projectWrapper.GetExecutionInstallDirectory();
            if (!_fileSystem.Directory.Exists(installDir))
            {
                return Array.Empty<Assembly>();
            }

            // Only the top level of the directory is searched, for files ending in Core.dll; files
            // not already loaded yield null and are filtered out during dependency expansion.
            return _fileSystem.Directory.GetFiles(installDir, "*Core.dll")
                .Select(a => GetAssemblyByLocation(a, loadedAssemblies))
                .ToList();
        }

        private static IEnumerable<Assembly> GetDefaultAssemblies()
        {
            return new[]
            {
                typeof(IWorkflowRuntime).Assembly, typeof(UiPath.Constants.Project).Assembly
            };
        }

        private static Assembly GetAssemblyByLocation(string location, IReadOnlyCollection<Assembly> loadedAssemblies)
        {
            // Dynamic assemblies are skipped because they have no file location to compare.
            return loadedAssemblies.FirstOrDefault(assembly => !assembly.IsDynamic && assembly.Location.IsPathEqual(location));
        }

        /// <summary>
        /// Follows only one level: if A references B and B references C, the result is {A, B};
        /// names MetadataHelper cannot resolve are left out.
        /// </summary>
        private static HashSet<Assembly> GetAssembliesWithDependencies(IEnumerable<Assembly> assemblies)
        {
            var validAssemblies = assemblies.Where(a => a != null);
            var result = new HashSet<Assembly>(validAssemblies);

            foreach (var assembly in validAssemblies)
            {
                foreach (var referencedName in assembly.GetReferencedAssemblies())
                {
                    var referencedAssembly = MetadataHelper.GetAssemblyByName(referencedName.FullName);
                    if (referencedAssembly != null)
                    {
                        result.Add(referencedAssembly);
                    }
                }
            }

            return result;
        }
    }
}
