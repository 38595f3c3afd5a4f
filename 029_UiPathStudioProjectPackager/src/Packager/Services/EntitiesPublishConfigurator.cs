/*
 * Prepares entity store assemblies for a publish. When the project has entity stores, it repairs
 * them through the installer and copies each store's assembly and their references into the
 * project root. It records every copied path and tags the publish settings. Cleanup deletes the
 * recorded files, and SetupAsync runs it first, so a repeated setup removes the earlier copies
 * before making new ones.
 */
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Studio.Contracts;
using UiPath.Project.ProjectData;
using UiPath.Studio.Entities.Services;
using UiPath.Studio.ProjectPackager.Publish.Models;
using UiPath.Studio.Shared;

namespace UiPath.Studio.ProjectPackager.Packager.Services;

internal sealed class EntitiesPublishConfigurator : IEntitiesPublishConfigurator
{
    private readonly IEntitiesInstaller _installer;
    private readonly IEntitiesSerializer _entitiesSerializer;
    private readonly IFileSystem _fileSystem;

    /// <summary>
    /// Paths of files copied into the project root by the latest SetupAsync; they stay on disk
    /// until Cleanup deletes them.
    /// </summary>
    private readonly List<string> _tempFilesPaths = new List<string>();

    public EntitiesPublishConfigurator(IEntitiesInstaller installer, IEntitiesSerializer entitiesSerializer, IFileSystem fileSystem)
    {
        _installer = installer;
        _entitiesSerializer = entitiesSerializer;
        _fileSystem = fileSystem;
    }

    public async Task SetupAsync(IProject project, ProjectPublishSettings settings, CancellationToken ct = default)
    {
        Cleanup();
        // A null project, a null store collection and an empty collection all return here without
        // tagging settings, which is why `project!` below cannot be null.
        if ((project?.EntitiesStores?.Count() ?? 0) == 0)
        {
            return;
        }

        // The repair counts as a library publish only when InitiatedBy equals "ExtractAsLibrary";
        // any other value, including null, does not.
        await _installer.RepairAllAsync(project, isLibraryPublish: settings.InitiatedBy == "ExtractAsLibrary", ct);

        foreach (var storeData in project!.EntitiesStores)
        {
            string assemblyPath = _entitiesSerializer.CopyAssemblyToProjectRoot(project, storeData);
            // A null or empty path means nothing was copied for that store, so there is nothing to
            // track for deletion.
            if (!string.IsNullOrEmpty(assemblyPath))
            {
                _tempFilesPaths.Add(assemblyPath);
            }
        }

        var entitiesDependencies = _entitiesSerializer.CopyAssemblyReferencesToProjectRoot(project);
        _tempFilesPaths.AddRange(entitiesDependencies);

        // The tag is added only when at least one entity store exists.
        settings.AddTag("UiPathEntities");
    }

    public void Cleanup()
    {
        _tempFilesPaths.ForEach(o => _fileSystem.TryDeleteFile(o));
        _tempFilesPaths.Clear();
    }
}
