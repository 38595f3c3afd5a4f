/*
 * Writes .project/PackageBindingsMetadata.json under a project when that file is missing. It loads
 * each given assembly, reads its activity metadata and merges the declared binding definitions
 * into one dictionary sorted by key. Repair checks for the file, creates the folder and gets the
 * merged bindings from AggregateRegistrations, which draws per-assembly results from
 * GetBindingsMetadata. Repair then serializes that merged result. Assemblies are loaded in
 * parallel, and those that fail to load are traced and skipped.
 */
#nullable disable

using System.Collections.Concurrent;
using System.IO.Abstractions;
using System.Reflection;
using System.Runtime.Loader;
using UiPath.Shared;
using UiPath.StudioWeb.StudioCommon.Bindings;
using UiPath.StudioWeb.StudioCommon.Bindings.Json;
using UiPath.Studio.ActivitiesInformation.PackageBindings;
using UiPath.Studio.ActivitiesInformation.PackageBindings.Models;
using UiPath.Studio.Workflow.Shared.ActivitiesMetadata;
using UiPath.Studio.ActivitiesInformation;

namespace UiPath.WorkflowCompiler.Bindings.Services;

public class PackageBindingsMetadataRepairService(IFileSystem _fileSystem) : IPackageBindingsMetadataRepairService
{
    public void Repair(string projectPath, string[] assembliesPaths)
    {
        string packagePath = _fileSystem.Path.Combine(projectPath, ".project");
        string bindingsFile = _fileSystem.Path.Combine(packagePath, "PackageBindingsMetadata.json");

        // An existing file is never rewritten or merged; the method returns before any assembly is
        // loaded.
        if (_fileSystem.File.Exists(bindingsFile))
        {
            return;
        }

        if (!_fileSystem.Directory.Exists(packagePath))
        {
            _fileSystem.Directory.CreateDirectory(packagePath);
        }

        ActivityPackageBindings aggregated = AggregateRegistrations(assembliesPaths);

        using Stream stream = _fileSystem.File.Create(bindingsFile);
        aggregated.Serialize(stream);
    }

    internal static ActivityPackageBindings AggregateRegistrations(string[] assembliesPaths)
    {
        ActivityPackageBindings aggregatedActivityBindings = new()
        {
            ActivityBindings = new SortedDictionary<string, List<BindingDef>>(),
        };

        // The first time a key is seen, its found list is stored by reference, or a new empty list
        // is stored when the found list is null. Later lists for the same key are appended to that
        // stored list, so keys shared by several assemblies merge instead of overwriting. Example:
        // assembly A gives X→[b1] and assembly B gives X→[b2], which yields X→[b1, b2]. Merge
        // order follows the ConcurrentBag enumeration, not the input order.
        foreach (KeyValuePair<string, List<BindingDef>> foundBindings in GetBindingsMetadata(assembliesPaths).SelectMany(m => m.ActivityBindings))
        {
            if (!aggregatedActivityBindings.ActivityBindings.ContainsKey(foundBindings.Key))
            {
                aggregatedActivityBindings.ActivityBindings[foundBindings.Key] = foundBindings.Value ?? new List<BindingDef>();
            }
            else if (foundBindings.Value is not null)
            {
                aggregatedActivityBindings.ActivityBindings[foundBindings.Key].AddRange(foundBindings.Value);
            }
        }

        return aggregatedActivityBindings;
    }

    /// <summary>
    /// Non-platform assemblies go to the current contextual reflection load context when one is
    /// set. Platform assemblies, or calls made with no such context, fall back to
    /// Assembly.LoadFrom. Any exception is traced and null is returned, so one bad path does not
    /// stop the other paths.
    /// </summary>
    private static Assembly GetAssemby(string assemblyPath)
    {
        try
        {
            if (!KnownCompilerAssemblies.IsPlatformAssembly(assemblyPath))
            {
                AssemblyLoadContext? assemblyLoadContext = AssemblyLoadContext.CurrentContextualReflectionContext;
                if (assemblyLoadContext is not null)
                {
                    return assemblyLoadContext.LoadFromAssemblyPath(assemblyPath);
                }
            }
            return Assembly.LoadFrom(assemblyPath);
        }
        catch (Exception ex)
        {
            ex.Trace();
            return null;
        }
    }

    private static IEnumerable<ActivityPackageBindings> GetBindingsMetadata(string[] assembliesPaths)
    {
        var assemblyNameToBindings = new ConcurrentBag<ActivityPackageBindings>();
        // A project without assemblies (its packages bring content only) has no bindings; the partitioner takes no empty range.
        if (assembliesPaths.Length == 0)
            return assemblyNameToBindings;

        // The partitioner cuts the index range into chunks of two, so 5 paths give [0,2), [2,4)
        // and [4,5), which run on parallel workers. The workers add results concurrently, so they
        // need the ConcurrentBag, whose enumeration order is unspecified.
        var partitioner = Partitioner.Create(0, assembliesPaths.Length, 2);
        Parallel.ForEach(partitioner, range =>
        {
            for (int i = range.Item1; i < range.Item2; i++)
            {
                Assembly assembly = GetAssemby(assembliesPaths[i]);
                if (assembly is not null)
                {
                    // An assembly with no metadata, or with metadata but no binding definition,
                    // adds nothing to the bag.
                    ActivitiesAssemblyInformation metadata = ActivitiesMetadataReader.ParseActivityMetadataJson(assembly);
                    if (metadata?.BindingDefinition is not null)
                    {
                        assemblyNameToBindings.Add(metadata.BindingDefinition);
                    }
                }
            }
        });

        return assemblyNameToBindings;
    }
}
