/*
 * Builds a project's .project/PackageBindingsMetadata.json from activity assemblies, but only when
 * that file is missing. Repair loads the given assemblies in parallel and reads each one's
 * activity metadata JSON for a binding definition. It merges all definitions by activity key into
 * one sorted map and serializes that map through the injected file system. An existing file is
 * left untouched, so calls after the first do nothing.
 */
using UiPath.Shared;
using System.Collections.Concurrent;
using System.IO.Abstractions;
using System.Reflection;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.DataBaseServer.Shared.Models.Workflow;
using UiPath.Studio.Workflow.Shared.ActivitiesMetadata;
using UiPath.StudioWeb.StudioCommon.Bindings;
using UiPath.StudioWeb.StudioCommon.Bindings.Json;

namespace UiPath.Studio.Workflow.Shared.PackageBindings;

public class PackageBindingsMetadataRepairService : IPackageBindingsMetadataRepairService
{
    private readonly IFileSystem _fileSystem;

    /// <summary>
    /// The parameter has the same name as the field, so this. is needed to assign the field rather
    /// than assign the parameter to itself.
    /// </summary>
    public PackageBindingsMetadataRepairService(IFileSystem _fileSystem)
        => this._fileSystem = _fileSystem;

    public void Repair(string projectPath, string[] assembliesPaths)
    {
        string projectPrivateFolder = _fileSystem.Path.Combine(projectPath, ".project");
        string packageBindingsMetadataFilePath = _fileSystem.Path.Combine(projectPrivateFolder, "PackageBindingsMetadata.json");

        // The repair stops on existence alone, so a present but stale or empty file is not
        // rebuilt.
        if (_fileSystem.File.Exists(packageBindingsMetadataFilePath))
        {
            return;
        }

        if (!_fileSystem.Directory.Exists(projectPrivateFolder))
        {
            _fileSystem.Directory.CreateDirectory(projectPrivateFolder);
        }

        var packagesBindings = AggregateRegistrations(assembliesPaths);
        
        // The file is created through the injected file system, truncating rather than appending,
        // and disposing the stream at method end flushes and closes the file after serialization.
        using var fileStream = _fileSystem.File.Create(packageBindingsMetadataFilePath);

        packagesBindings.Serialize(fileStream);
    }

    /// <summary>
    /// Merges definitions key by key. The first list for a key is stored, or an empty list if it is
    /// null, and later lists for that key are appended, so duplicates are kept. For example, A→[x]
    /// and then A→[y] gives A→[x, y]. The bag has no fixed order, so the order within a list can
    /// differ from run to run.
    /// </summary>
    private ActivityPackageBindings AggregateRegistrations(string[] assembliesPaths)
    {
        var bindingsRegistration = new ActivityPackageBindings
        {
            ActivityBindings = new SortedDictionary<string, List<BindingDef>>()
        };

        foreach (var toolBinding in GetBindingsMetadata(assembliesPaths).SelectMany(m => m.ActivityBindings))
        {
            if (!bindingsRegistration.ActivityBindings.ContainsKey(toolBinding.Key))
            {
                bindingsRegistration.ActivityBindings[toolBinding.Key] = toolBinding.Value ?? [];
                continue;
            }

            if (toolBinding.Value != null)
            {
                bindingsRegistration.ActivityBindings[toolBinding.Key].AddRange(toolBinding.Value);
            }
        }

        return bindingsRegistration;
    }

    /// <summary>
    /// A path that fails to load is traced and yields null, so only that assembly is skipped.
    /// </summary>
    private Assembly? GetAssemby(string assemblyPath)
    {
        try
        {
            return Assembly.LoadFrom(assemblyPath);
        }
        catch (Exception e)
        {
            e.Trace();
            return null;
        }
    }

    private IEnumerable<ActivityPackageBindings> GetBindingsMetadata(string[] assembliesPaths)
    {
        var assemblyNameToBindings = new ConcurrentBag<ActivityPackageBindings>();

        // Partitioner.Create rejects an empty range, so empty input returns the empty bag
        // directly.
        if (assembliesPaths.Length == 0)
        {
            return assemblyNameToBindings;
        }

        // Indices are split into ranges of two: five paths give [0,2), [2,4) and [4,5). The ranges
        // run concurrently, and the ConcurrentBag accepts their concurrent adds.
        Parallel.ForEach(
            Partitioner.Create(0, assembliesPaths.Length, 2),
            range =>
            {
                for (int i = range.Item1; i < range.Item2; i++)
                {
                    Assembly? assembly = GetAssemby(assembliesPaths[i]);
                    if (assembly is not null)
                    {
                        var activitiesAssemblyInformation = ActivitiesMetadataReader.ParseActivityMetadataJson(assembly);

                        // Assemblies without metadata or without a binding definition contribute
                        // nothing.
                        if (activitiesAssemblyInformation?.BindingDefinition != null)
                        {
                            assemblyNameToBindings.Add(activitiesAssemblyInformation.BindingDefinition);
                        }
                    }
                }
            });

        return assemblyNameToBindings;
    }
}
