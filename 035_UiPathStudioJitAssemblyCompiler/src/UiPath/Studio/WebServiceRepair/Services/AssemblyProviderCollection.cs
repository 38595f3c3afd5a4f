/*
 * Keeps the registered JIT assembly providers in an immutable list that is swapped for a new one
 * on each AddProvider. An enumeration already under way keeps the snapshot it started on and does
 * not see providers added later.
 */
using System.Collections;
using System.Collections.Immutable;
using UiPath.Studio.JitAssemblyCompiler.Interfaces;

namespace UiPath.Studio.WebServiceRepair.Services;

internal sealed class AssemblyProviderCollection: IAssemblyProviderCollection
{
    private ImmutableList<IJitAssemblyProvider> _providers;
    
    public AssemblyProviderCollection()
    {
        _providers = ImmutableList.Create<IJitAssemblyProvider>();
    }

    #region IAssemblyProviderCollection
    
    /// <summary>
    /// Counts the current snapshot; a null list counts as zero.
    /// </summary>
    public int Count() => _providers?.Count ?? 0;

    public void AddProvider(IJitAssemblyProvider provider)
    {
        _providers = _providers.Add(provider);
    }

    #endregion

    #region IEnumerable

    public IEnumerator<IJitAssemblyProvider> GetEnumerator() => _providers.GetEnumerator();
    
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    
    #endregion
}
