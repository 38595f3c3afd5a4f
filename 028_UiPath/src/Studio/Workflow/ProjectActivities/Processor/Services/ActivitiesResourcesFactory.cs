/*
 * Builds translation resource managers from assembly manifest resources, either for one assembly
 * directly or through a session that first groups all known assemblies by directory. Each
 * .resources manifest entry becomes a ResourceManager, and several of them are merged into a
 * CombinedResourceManager before being wrapped as an IResourceManager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using UiPath.Studio.App.Wrappers;
using UiPath.Studio.Contracts.FileSystem;
using UiPath.Studio.Contracts.Wrappers;
using UiPath.Studio.Plugin.Workflow.Project.Services;
using UiPath.Studio.Shared;
using UiPath.Studio.Shared.Assemblies;
using UiPath.Studio.Workflow.ProjectActivities.Processor.Models;

namespace UiPath.Studio.Workflow.ProjectActivities.Processor.Services
{
    // ReSharper disable once InconsistentNaming
    internal static class ActivitiesResourcesFactory
    {
        private const string ResourceSuffix = ".resources";

        /// <summary>
        /// Only this assembly's own manifest resources are searched, with no name filter, and the
        /// same assembly is also stored as the view models assembly.
        /// </summary>
        public static ActivitiesResources Create(IAssemblyInfo resourceAssembly)
        {
            return new ActivitiesResources(resourceAssembly)
            {
                Translations = GetTranslations(
                    candidateAssemblies: [resourceAssembly.Assembly])
            };
        }

        /// <summary>
        /// The directory grouping is computed once here, so every later Create on the session can
        /// reuse it.
        /// </summary>
        public static ActivitiesResourcesFactorySession CreateSession(
            IReadOnlyCollection<IAssemblyInfo> allAssemblies)
        {
            var byDir = GroupAssembliesByDirectory(allAssemblies);
            return new ActivitiesResourcesFactorySession(byDir);
        }
        
        /// <summary>
        /// With zero managers the wrapper receives null, with one it gets that manager unchanged,
        /// and with more they are combined in candidate order, so earlier assemblies win lookups.
        /// </summary>
        internal static IResourceManager GetTranslations(
            IReadOnlyCollection<Assembly> candidateAssemblies,
            Func<string, bool> filter = null)
        {
            var list = new List<ResourceManager>();
            foreach (var asm in candidateAssemblies)
            {
                var trans = GetTranslations(asm, filter);
                list.AddRange(trans);
            }

            ResourceManager merged = list.FirstOrDefault();
            if (list.Count > 1)
            {
                var combined = new CombinedResourceManager();
                foreach (var rm in list)
                {
                    combined.AddSource(rm);
                }

                merged = combined;
            }

            return new ResourceManagerWrapper(merged);
        }
        
        /// <summary>
        /// Gets the translations for an assembly.
        /// </summary>
        /// <param name="assembly">The associated assembly.</param>
        /// <param name="filter">An optional filter for ResourceManager names.</param>
        /// <returns>The translations associated with the assembly.</returns>
        private static IEnumerable<ResourceManager> GetTranslations(Assembly assembly, Func<string, bool> filter = null)
        {
            // Strips the suffix to get the base name that ResourceManager expects, so
            // Foo.Strings.resources becomes Foo.Strings; a null filter keeps every name.
            return assembly.GetManifestResourceNames()
                           .Where(s => s.EndsWith(ResourceSuffix))
                           .Select(s => s.Substring(0, s.Length - ResourceSuffix.Length))
                           .Where(resource => filter?.Invoke(resource) ?? true)
                           .Select(resource => new { resourceName = resource, resourceManager = new ResourceManager(resource, assembly) })
                           .Select(a => a.resourceManager);
        }
        
        internal static IDictionary<string, List<IAssemblyInfo>> GroupAssembliesByDirectory(IEnumerable<IAssemblyInfo> assemblies)
        {
            // Assemblies whose path yields no directory part are grouped under the empty-string
            // key.
            return assemblies.Select(s => (Path.GetDirectoryName(s.Path) ?? string.Empty, s))
                .GroupBy(s => s.Item1)
                .ToDictionary(g => g.Key, g => g.Select(s=>s.s).ToList());
        }
    }
}
