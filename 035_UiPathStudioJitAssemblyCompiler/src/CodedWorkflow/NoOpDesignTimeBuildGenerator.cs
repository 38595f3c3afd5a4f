/*
 * Serves as both a design-time build generator and a JIT assembly provider that does no work:
 * generation, path and diagnostics calls all return empty results, already completed.
 */
using UiPath.Studio.CodedWorkflow.Shared;
using UiPath.Studio.JitAssemblyCompiler.AssemblyGeneration.Interfaces;
using UiPath.Project;
using IWorkflowProject = UiPath.Project.IWorkflowProject;

namespace UiPath.Studio.JitAssemblyCompiler.CodedWorkflow;

public class NoOpDesignTimeBuildGenerator : IDesignTimeBuildGenerator, IJitAssemblyProvider
{
    /// <summary>
    /// Still counts as one service, adding 1 to a provider collection's total for any project.
    /// </summary>
    public int GetNumberOfServices(IWorkflowProject project) => 1;
    /// <summary>
    /// The task is already finished, so awaiting callers go on at once; progress is never reported
    /// and the token is not checked.
    /// </summary>
    public ValueTask<IEnumerable<string>> GenerateAssemblies(IWorkflowProject project, IProgress<string> progress, CancellationToken ct = default)
        => ValueTask.FromResult(Enumerable.Empty<string>());

    public IEnumerable<string> GetAssembliesPaths(IWorkflowProject project)
        => Enumerable.Empty<string>();

    public ValueTask<IEnumerable<string>> GetOrCreateDesignTimeBuild(IWorkflowProject project, IProgress<string> progress, CancellationToken ct = default)
        => ValueTask.FromResult(Enumerable.Empty<string>());

    public ValueTask<IReadOnlyList<UiPath.Studio.Contracts.ErrorSource>> GetDiagnosticsAsync(IWorkflowProject project, IReadOnlyCollection<string> csFilePaths, CancellationToken ct = default)
        => ValueTask.FromResult<IReadOnlyList<UiPath.Studio.Contracts.ErrorSource>>(Array.Empty<UiPath.Studio.Contracts.ErrorSource>());
}
