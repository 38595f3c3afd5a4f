/*
 * Declares the operations that produce package bindings from workflow and C# file lists: writing a
 * bindings file, and querying bindings grouped by string key.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Studio.ActivitiesInformation.PackageBindings.CompilerBindings;
using UiPath.Studio.ActivitiesInformation.PackageBindings.Models;

namespace UiPath.WorkflowCompiler.Bindings.Services;

public interface IPackageBindingsGeneratorService
{
    /// <summary>
    /// Writes the bindings file to the given path, with the project directory passed alongside.
    /// </summary>
    Task GeneratePackageBindingsFile(
        IReadOnlyCollection<string> workflows,
        IReadOnlyCollection<string> cSharpFiles,
        string packageBindingsFilePath,
        string projectDirectoryPath,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// The workflows to examine are passed apart from the full project workflow list.
    /// </summary>
    Task<Dictionary<string, IReadOnlyCollection<Binding>>> GetPerWorkflowBindings(
        IEnumerable<string> workflowsForBindings,
        IEnumerable<string> allProjectWorkflows,
        string projectDirectory, CancellationToken cancellationToken = default);

    /// <summary>
    /// Takes the same inputs as GetPerWorkflowBindings.
    /// </summary>
    Task<Dictionary<string, IReadOnlyCollection<Binding>>> GetPerWorkflowAllBindings(
        IEnumerable<string> workflowsForBindings,
        IEnumerable<string> allProjectWorkflows,
        string projectDirectory, CancellationToken cancellationToken = default);

    /// <summary>
    /// Returns JSON binding models grouped by key, with duplicate connections discarded.
    /// </summary>
    Task<Dictionary<string, IReadOnlyCollection<PackageBindingsJsonModel>>> QueryBindingsDiscardingDuplicateConnections(IReadOnlyCollection<string> workflows, CancellationToken cancellationToken = default);
}
