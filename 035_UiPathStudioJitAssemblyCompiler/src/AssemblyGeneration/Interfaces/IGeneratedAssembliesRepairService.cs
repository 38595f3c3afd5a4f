/*
 * Contract for repairing the generated assemblies of a workflow project, with a per-project
 * service count, a copy step that takes the original assembly locations, and a parameterless
 * Cleanup.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace UiPath.Studio.JitAssemblyCompiler.AssemblyGeneration.Interfaces;

public interface IGeneratedAssembliesRepairService
{
    void Cleanup();

    int GetNumberOfServices(UiPath.Project.IWorkflowProject project);

    void CopyAssembliesToRoot(UiPath.Project.IWorkflowProject project, IEnumerable<string> originalAssemblyLocations);

    Task<IEnumerable<string>> RepairAllAssemblies(UiPath.Project.IWorkflowProject project, IProgress<string> progress, CancellationToken ct = default);
}
