/*
 * Copies generated assemblies into the project directory before a publish and removes them
 * afterwards. SetupAsync first deletes the previous run's copies. It then copies the
 * global-variable assemblies, followed by the JIT-compiled DLLs from the folder matching the
 * workflow-state bundle hash found on disk. Both sets go through CreateCopies, which records each
 * destination path in the shared list. Cleanup deletes every recorded file and empties the list.
 */
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Studio.Contracts;
using UiPath.Studio.JitAssemblyCompiler.GlobalVariables;
using UiPath.Studio.JitAssemblyCompiler.Helpers;
using UiPath.Studio.JitAssemblyCompiler.Interfaces;
using UiPath.Studio.ProjectPackager.Packager.Services.Interfaces;
using UiPath.Studio.Shared;

namespace UiPath.Studio.ProjectPackager.Packager.Services;

internal sealed class GeneratedAssembliesPublishConfigurator : IGeneratedAssembliesPublishConfigurator
{
    private readonly IFileSystem _fileSystem;
    private readonly IJitAssemblyWorkflowStateReader _jitAssemblyWorkflowStateReader;
    private readonly IGlobalVariablesShellService _globalVariablesService;

    /// <summary>
    /// Destination paths of copies made since the last Cleanup.
    /// </summary>
    private readonly List<string> _tempFilesPaths = new List<string>();

    public GeneratedAssembliesPublishConfigurator(
        IFileSystem fileSystem,
        IJitAssemblyWorkflowStateReader jitAssemblyWorkflowStateReader,
        IGlobalVariablesShellService globalVariablesService)
    {
        _fileSystem = fileSystem;
        _jitAssemblyWorkflowStateReader = jitAssemblyWorkflowStateReader;
        _globalVariablesService = globalVariablesService;
    }

    public async Task SetupAsync(Contracts.IProject project, CancellationToken ct = default)
    {
        // Deletes copies from any earlier setup so stale files and paths do not accumulate.
        Cleanup();

        // Globals are copied before JIT output, and copies overwrite. A JIT DLL with the same file
        // name as a global-variable assembly therefore replaces it in the project directory.
        SetupGlobals(project);
        SetupJit(project);
    }

    public void Cleanup()
    {
        _tempFilesPaths.ForEach(o => _fileSystem.TryDeleteFile(o));
        _tempFilesPaths.Clear();
    }

    private void SetupJit(Contracts.IProject project)
    {
        var bundleHash = _jitAssemblyWorkflowStateReader.GetWorkflowStateBundleHashFromDisk(project.Directory);
        // No bundle hash on disk means there are no JIT assemblies to copy.
        if (bundleHash == null)
        {
            return;
        }

        var assembliesFolder = JitAssemblyUtils.GetJitResourcePath(project.Directory, JitAssemblyUtils.GetDirectoryName(bundleHash));
        // Only DLLs directly in that folder are taken, because GetFiles without a search option
        // does not recurse.
        var dlls = _fileSystem.Directory.GetFiles(assembliesFolder, "*.dll");

        CreateCopies(project, dlls);
    }

    private void SetupGlobals(Contracts.IProject project)
    {
        var assemblies = _globalVariablesService.GetAssemblies(project);

        CreateCopies(project, assemblies);
    }

    private void CreateCopies(Contracts.IProject project, IEnumerable<string> assemblyFilePaths)
    {
        foreach (var assemblyFilePath in assemblyFilePaths)
        {
            string assemblyName = _fileSystem.Path.GetFileName(assemblyFilePath);
            // Copies land flat in the project directory under their file name; for example, a
            // source "gen\A.dll" becomes "A.dll" inside project.Directory.
            string temporaryCopyPath = _fileSystem.Path.Combine(project.Directory, assemblyName);

            // Sources that no longer exist are skipped and never tracked.
            if (string.IsNullOrEmpty(temporaryCopyPath) || !_fileSystem.File.Exists(assemblyFilePath))
            {
                continue;
            }

            // The path is tracked before the copy, so if Copy throws, Cleanup still tries to
            // delete that destination.
            _tempFilesPaths.Add(temporaryCopyPath);
            _fileSystem.File.Copy(assemblyFilePath, temporaryCopyPath, overwrite: true);
        }
    }
}
