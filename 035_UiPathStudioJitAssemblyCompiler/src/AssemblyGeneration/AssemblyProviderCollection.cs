/*
 * Holds an append-only list of JIT assembly providers and totals the services they report for a
 * project. Each add swaps in a new immutable list, so an enumeration already begun keeps its
 * snapshot.
 */
using System.Collections;
using System.Collections.Immutable;
using UiPath.Studio.JitAssemblyCompiler.AssemblyGeneration.Interfaces;
using UiPath.Project;

namespace UiPath.Studio.JitAssemblyCompiler.AssemblyGeneration;

public sealed class AssemblyProviderCollection : IAssemblyProviderCollection, IEnumerable<IJitAssemblyProvider>
{
    private ImmutableList<IJitAssemblyProvider> _providers;

    public AssemblyProviderCollection()
    {
        _providers = [];
    }

    /// <summary>
    /// Sums each provider's count for this project, so with no providers the total is 0.
    /// </summary>
    public int Count(IWorkflowProject project)
        => _providers?.Sum(provider => provider.GetNumberOfServices(project)) ?? 0;

    public void AddProvider(IJitAssemblyProvider provider)
        => _providers = _providers.Add(provider);

    public IEnumerator<IJitAssemblyProvider> GetEnumerator()
        => _providers.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator()
        => GetEnumerator();
}
