using UiPath.Studio.Contracts;
using UiPath.Studio.JitAssemblyCompiler.AssemblyGeneration.Interfaces;

namespace UiPath.Studio.JitAssemblyCompiler;

public static partial class ServiceRegistry
{
    /// <summary>
    /// Creates the assembly generators registered before (Register, RegisterNonCollectibleGenerators)
    /// through the provider collection that holds them, so they are in place before the first project
    /// asks for its generated assemblies.
    /// </summary>
    /// <param name="serviceLocator">The service locator the generators were registered with</param>
    public static void ResolveGenerators(IServiceLocator serviceLocator)
    {
        serviceLocator.ResolveType<IAssemblyProviderCollection>();
    }
}
