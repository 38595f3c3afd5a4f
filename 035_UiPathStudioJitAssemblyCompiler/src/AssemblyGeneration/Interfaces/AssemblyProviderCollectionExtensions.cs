/*
 * Extension methods run one operation across every provider in an assembly provider collection and
 * merge the per-provider string results into one sequence, in collection order.
 */
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Project;

namespace UiPath.Studio.JitAssemblyCompiler.AssemblyGeneration.Interfaces;

public static class AssemblyProviderCollectionExtensions
{
    public static async ValueTask<IEnumerable<string>> RepairAssemblyProvidersAsync(
        this IAssemblyProviderCollection collection,
        IWorkflowProject project,
        IFileSystem fileSystem,
        IProgress<string> progress,
        CancellationToken ct = default
    ) {
        var assemblies = new List<string>();
        foreach (var provider in collection)
        {
            // Providers are awaited one after another, so an exception or cancellation from one
            // provider ends the loop and discards what was gathered so far.
            assemblies.AddRange(await provider.GenerateAssemblies(project, progress, ct));
        }
        return assemblies;
    }

    public static IEnumerable<string> GetAssembliesPaths(
        this IAssemblyProviderCollection collection,
        IWorkflowProject project
    ) => collection.SelectMany(provider => provider.GetAssembliesPaths(project));
}
