/*
 * Design-time build contract that is also an IJitAssemblyProvider. GetOrCreateDesignTimeBuild
 * yields a string sequence for a project, with progress and cancellation. GetDiagnosticsAsync
 * returns ErrorSource entries for the given source file paths only.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Project;
using UiPath.Studio.Contracts;
using UiPath.Studio.JitAssemblyCompiler.AssemblyGeneration.Interfaces;

namespace UiPath.Studio.JitAssemblyCompiler.CodedWorkflow;

public interface IDesignTimeBuildGenerator : IJitAssemblyProvider
{
    ValueTask<IEnumerable<string>> GetOrCreateDesignTimeBuild(
        IWorkflowProject project,
        IProgress<string> progress,
        CancellationToken ct = default);

    ValueTask<IReadOnlyList<ErrorSource>> GetDiagnosticsAsync(IWorkflowProject project,
        IReadOnlyCollection<string> csFilePaths, CancellationToken ct = default);
}
