/*
 * Resolves translations for an activities assembly by scanning it, the origin assemblies of the
 * metadata items, and every known assembly that shares a directory with any of them. Only resource
 * managers whose names the metadata declares are kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UiPath.Studio.Contracts.Wrappers;
using UiPath.Studio.Plugin.Workflow.Project.Services;
using UiPath.Studio.Shared.Assemblies;
using UiPath.Studio.Workflow.ProjectActivities.Processor.Models;

namespace UiPath.Studio.Workflow.ProjectActivities.Processor.Services;

/// <summary>
/// Holds the directory-to-assemblies map built once by ActivitiesResourcesFactory.CreateSession, so
/// repeated Create calls avoid regrouping.
/// </summary>
internal class ActivitiesResourcesFactorySession(
    IDictionary<string,List<IAssemblyInfo>> allAssembliesGroupedByDirectory)
{
    public IDictionary<string, List<IAssemblyInfo>> AllAssembliesGroupedByDirectory { get; } =
        allAssembliesGroupedByDirectory;

    /// <summary>
    /// Creates the activities resources for a given resource assembly, based on the specified activities assembly.
    /// </summary>
    /// <param name="activitiesAssembly">The activities assembly.</param>
    /// <param name="resourceAssembly">The associated resource assembly.</param>
    /// <param name="metadataInfoList">The list of metadata info items being processed.</param>
    /// <returns>The activities resources.</returns>
    public ActivitiesResources Create(
        IAssemblyInfo activitiesAssembly,
        IAssemblyInfo resourceAssembly,
        IReadOnlyCollection<ActivityMetadataInfo> metadataInfoList)
    {
        // Translations come from the activities assembly and its neighbours, while the resource
        // assembly is stored as the view models assembly.
        return new ActivitiesResources(resourceAssembly)
        {
            Translations = GetTranslations(
                activitiesAssembly,
                metadataInfoList,
                this)
        };
    }
    
    private static IResourceManager GetTranslations(
        IAssemblyInfo assemblyInfo,
        IReadOnlyCollection<ActivityMetadataInfo> metadataInfoList,
        ActivitiesResourcesFactorySession session)
    {
        // Uses each item's ResourceManagerNames list, or its single ResourceManagerName when that
        // list is null, and OfType drops null names. An empty metadata list gives an empty set, so
        // no manager passes the filter and the wrapper holds null.
        var resourceManagerNames = metadataInfoList
                                   .SelectMany(s =>
                                                   s.AssemblyMetadata.ResourceManagerNames ??
                                                   [s.AssemblyMetadata.ResourceManagerName]
                                              )
                                   .OfType<string>()
                                   .Distinct()
                                   .ToHashSet();

        bool Filter(string name)
        {
            return resourceManagerNames.Contains(name);
        }

        var rootAssemblies =
            new[]
                {
                    assemblyInfo
                }
                .Concat(metadataInfoList.Select(s => s.OriginAssembly));

        // depth 1 search
        var byDirMapRootAssemblies = ActivitiesResourcesFactory.GroupAssembliesByDirectory(rootAssemblies);

        // Only directories that directly hold a root assembly are matched, not their
        // subdirectories; for example, roots in directory X pull in every assembly listed under X,
        // and Distinct removes repeats before scanning.
        return ActivitiesResourcesFactory.GetTranslations(
            rootAssemblies
                .Concat(
                    session.AllAssembliesGroupedByDirectory
                           .Where(p =>
                                      byDirMapRootAssemblies.ContainsKey(p.Key)
                                 )
                           .Select(p => p.Value)
                           .SelectMany(s => s)
                      )
                .Select(s => s.Assembly)
                .Distinct()
                .ToList(),
            Filter);
    }
}
