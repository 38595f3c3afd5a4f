/*
 * Builds a resolver for a project in two steps. The provider factory turns the project model into
 * a referenced-assemblies provider, and the resolver delegate then wraps that provider.
 */
using UiPath.Studio.DataBaseServer.Services.Interfaces;
using UiPath.Studio.ProjectPackager.Packager.Services;
using UiPath.Studio.ProjectPackager.Packager.Services.Interfaces;
using UiPath.Studio.Contracts.Project;

namespace UiPath.Studio.ProjectPackager.Standalone;

public class LocalAssembliesResolverFactory : ILocalAssembliesResolverFactory
{
    private readonly Func<IReferencedAssembliesProvider, ILocalAssembliesResolver>
        _localAssembliesResolverFactory;

    private readonly LocalAssembliesProvider.Factory _localAssembliesProviderFactory;

    public LocalAssembliesResolverFactory(LocalAssembliesProvider.Factory localAssembliesProviderFactory,
                                          Func<IReferencedAssembliesProvider, ILocalAssembliesResolver> localAssembliesResolverFactory)
    {
        _localAssembliesProviderFactory = localAssembliesProviderFactory;
        _localAssembliesResolverFactory = localAssembliesResolverFactory;
    }

    public ILocalAssembliesResolver Create(IWorkflowProjectModel workflowProjectModel)
    {
        // If the resolver delegate is null, the result is null. If only the provider factory is
        // null, the resolver delegate receives null as its provider.
        return _localAssembliesResolverFactory?.Invoke(_localAssembliesProviderFactory?.Invoke(workflowProjectModel));
    }
}
