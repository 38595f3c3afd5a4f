/*
 * Contract for one source of assemblies for a workflow project. GetAssembliesPaths resolves paths
 * synchronously, while GenerateAssemblies builds them asynchronously as a ValueTask.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace UiPath.Studio.JitAssemblyCompiler.AssemblyGeneration.Interfaces;

public interface IJitAssemblyProvider
{
    int GetNumberOfServices(UiPath.Project.IWorkflowProject project);

    /// <summary>
    /// Returns the full path of the assembly if it already exists in the project's directory
    /// or if it can be downloaded from the server
    /// </summary>
    /// <param name="project">The workflow project</param>
    /// <returns>A list of resolved assemblies paths</returns>
    IEnumerable<string> GetAssembliesPaths(UiPath.Project.IWorkflowProject project);

    /// <summary>
    /// Both trailing parameters are optional. progress may be null, so implementations must
    /// tolerate a missing reporter, and ct defaults to a token that never cancels.
    /// </summary>
    ValueTask<IEnumerable<string>> GenerateAssemblies(UiPath.Project.IWorkflowProject project,
        IProgress<string> progress = null, CancellationToken ct = default);
}
