using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Project;
using UiPath.Shared;
using UiPath.Studio.JitAssemblyCompiler.AssemblyGeneration.Interfaces;

namespace UiPath.Studio.AssemblyCompiler.Services;

public partial class GeneratedAssembliesRepairService
{
    /// <summary>
    /// Deletes the copies an earlier repair placed in the project folder.
    /// </summary>
    public void Cleanup()
    {
        foreach (var path in _tempFilesPaths)
        {
            try
            {
                if (_fileSystem.File.Exists(path))
                {
                    _fileSystem.File.Delete(path);
                }
            }
            catch (Exception ex)
            {
                ex.Trace();
            }
        }
        _tempFilesPaths.Clear();
    }

    /// <summary>
    /// Has every provider generate its assemblies and returns their paths; copying them to the
    /// project folder is the caller's step (<see cref="CopyAssembliesToRoot"/>).
    /// </summary>
    public async Task<IEnumerable<string>> RepairAllAssemblies(IWorkflowProject project, IProgress<string> progress, CancellationToken ct = default)
        => await _assemblyProviders.RepairAssemblyProvidersAsync(project, _fileSystem, progress, ct);
}
