/*
 * Wires the coded-workflow services into the supplied service locator, mapping each interface to
 * its implementation so that consumers resolve them through the locator instead of constructing
 * them. Two registrations bind one implementation to several interfaces at once as singletons, so
 * those interfaces share a single instance and its state. All registrations are unconditional
 * except the standalone branch, which adds a null-returning assembly-reference provider factory
 * and a standalone semantic model for hosts running outside a full project. Register has to run
 * before any of these interfaces is resolved.
 */
using UiPath.Studio.ObjectBrowser.Core.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using UiPath.Studio.CodedWorkflow.Shared.Services;
using UiPath.Studio.CodedWorkflow.Shared.Connections;
using UiPath.Studio.CodedWorkflow.Shared.Connections.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Services.Jit;
using UiPath.Studio.Contracts;
using UiPath.Studio.ObjectBrowser.Core.Services;
using ServiceLocatorExtensions = UiPath.Studio.App.ServiceLocator.ServiceLocatorExtensions;

namespace UiPath.Studio.CodedWorkflow.Shared;

public sealed class ServiceRegistry
{
    public static void Register(IServiceLocator serviceLocator, bool isStandalone = false)
    {
        // One singleton parsing service answers both the conversion and the namespace-replacement
        // interfaces, so both resolve to the same object.
        ServiceLocatorExtensions.RegisterType<ICodedWorkflowConversionService, IReplaceNamespaceService, CodedWorkflowParsingService>(serviceLocator, RegistrationType.Singleton);

        // Object Repository generation
        serviceLocator.RegisterType<IObjectRepositoryCodeGeneratorService, ObjectRepositoryCodeGeneratorService>();

        serviceLocator.RegisterType<IActivityObjectInspector, ActivityObjectInspector>();
        serviceLocator.RegisterType<ICodeServicesGeneratorService, CodeServicesGeneratorService>();

        serviceLocator.RegisterType<ICodedWorkflowInvokeExtensionGenerator, CodedWorkflowInvokeExtensionGenerator>();

        serviceLocator.RegisterType<ICodedWorkflowFeatureProvider, CodedWorkflowFeatureProvider>();

        serviceLocator.RegisterType<IConnectionsManagerGeneratorService, ConnectionsManagerGeneratorService>();
        serviceLocator.RegisterType<IConnectionsFactoryGeneratorService, ConnectionsFactoryGeneratorService>();

        serviceLocator.RegisterType<ICodeGeneratorServiceRepository, CodeGeneratorServiceRepository>();
        
        serviceLocator.RegisterType<IEntrypointCodeGeneratorServiceV2, AsyncEntrypointCodeGeneratorService>();
        
        // Support services
        serviceLocator.RegisterType<ICodedWorkflowDiscoveryService, CodedWorkflowDiscoveryService>();
        serviceLocator.RegisterType<ICodedWorkflowServicesProvider, CodedWorkflowServicesProvider>();
        serviceLocator.RegisterType<ICodedWorkflowDatabaseServer, CodedWorkflowDatabaseServer>();
        // File system, directory provider and document scanner all resolve to one shared
        // FileSystemProviderService instance.
        ServiceLocatorExtensions.RegisterType<ICodedWorkflowFileSystemService, ICodedWorkflowDirectoryProviderService, ICodedWorkflowDocumentScanner, FileSystemProviderService>(serviceLocator, RegistrationType.Singleton);
        serviceLocator.RegisterType<IDesignTimeCodeBuilderService, DesignTimeCodeBuilderService>();
        serviceLocator.RegisterType<ISemanticTypeProvider, SemanticTypeProvider>();
        serviceLocator.RegisterType<ICodedWorkflowDebounceService, CodedWorkflowDebounceService>();
        serviceLocator.RegisterType<ICodedWorkflowFileSystemWatcherService, CodedWorkflowFileSystemWatcherService>();
        serviceLocator.RegisterType<ISyntaxTreeCache, SyntaxTreeCache>();
        serviceLocator.RegisterType<ICodedWorkflowFileService, CodedWorkflowFileService>();

        // Registered by concrete type only, so consumers must ask for
        // DesignTimeTypeDefinitionCache itself.
        serviceLocator.RegisterType<DesignTimeTypeDefinitionCache>();

        if (isStandalone)
        {
            // Standalone hosts get a factory that always returns null, so a consumer invoking it
            // receives no project assemblies reference provider.
            serviceLocator.RegisterInstance<Func<IProjectAssembliesReferenceProvider>>(() => null);
            serviceLocator.RegisterType<IStandaloneSemanticModel<StandaloneTypeLookupService>, StandaloneSemanticModel>();
        }
    }
}
