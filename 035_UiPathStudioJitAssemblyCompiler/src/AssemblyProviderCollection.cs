/*
 * Keeps an ordered, duplicate-free list of JIT assembly providers built from the injected
 * generators, for callers to enumerate and to total the services those providers report for a
 * project. The constructor registers the design-time build generator first and the others after
 * it. A generator that does not implement IJitAssemblyProvider becomes null through the `as` casts
 * and is dropped by AddProvider. Each add replaces the immutable list, so an enumerator taken
 * earlier keeps its old snapshot.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using UiPath.Studio.JitAssemblyCompiler.AssemblyGeneration.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.CustomTypes.AssemblyGeneration.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.GlobalVariables.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.Entities;
using UiPath.Studio.JitAssemblyCompiler.WebServices;
using UiPath.Studio.JitAssemblyCompiler.TypedDataTable.AssemblyGeneration.Interfaces;
using UiPath.Project;
using UiPath.Studio.JitAssemblyCompiler.CodedWorkflow;

namespace UiPath.Studio.JitAssemblyCompiler;

public class AssemblyProviderCollection : IAssemblyProviderCollection
{
    private ImmutableList<IJitAssemblyProvider> _providers = ImmutableList<IJitAssemblyProvider>.Empty;

    public AssemblyProviderCollection
    (
        ICustomTypesGenerator customTypesGenerator,
        ITypedDataTableGenerator typedDataTableGenerator,
        IDesignTimeBuildGenerator designTimeBuildGenerator,
        IGlobalVariablesGenerator globalVariablesGenerator, 
        IEntitiesGenerator entitiesGenerator,
        IWebServiceAssembliesProvider webServiceAssembliesProvider
    )
    {
        AddProvider(designTimeBuildGenerator);
        AddProvider(customTypesGenerator as IJitAssemblyProvider);
        AddProvider(typedDataTableGenerator as IJitAssemblyProvider);
        AddProvider(globalVariablesGenerator as IJitAssemblyProvider);
        AddProvider(entitiesGenerator);
        AddProvider(webServiceAssembliesProvider);
    }

    /// <summary>
    /// Sums each provider's own count; the design-time build generator always contributes 1.
    /// </summary>
    public int Count(IWorkflowProject project) => _providers.Sum(provider => provider.GetNumberOfServices(project));

    public void AddProvider(IJitAssemblyProvider provider)
    {
        // Null providers and ones already in the list, by default equality, are ignored, so
        // passing the same instance twice registers it once.
        if (provider is null || _providers.Contains(provider)) return;
        // ImmutableList.Add returns a new list, and the field is pointed at it.
        _providers = _providers.Add(provider);
    }

    public IEnumerator<IJitAssemblyProvider> GetEnumerator() => _providers.GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
