/*
 * Registers the web service assembly generation types with a service locator, so Register has to
 * run before these contracts are resolved through it. Loaders, the reference provider, the
 * activities generator service and the Postman HTTP client factory use RegistrationType.Singleton;
 * documents, client infos and the compiler builder use RegistrationType.Instance. Each contract
 * maps to exactly one implementation here.
 */
using UiPath.Studio.Contracts;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Interfaces;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Postman;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.SOAP;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Swagger;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Service;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Service.Interfaces;
using UiPath.WebService.AssemblyGeneration.Web.ActivitiesGenerator.Service;
using UiPath.WebService.AssemblyGeneration.Web.ActivitiesGenerator.Service.Interfaces;
using UiPath.WebService.AssemblyGeneration.Web.ActivitiesGenerator.Generator.Interfaces;
namespace UiPath.WebService.AssemblyGeneration.Web;

public static class ServiceRegistry
{
    public static void Register(IServiceLocator serviceLocator)
    {
        // As a singleton, one provider and its reference arrays serve every resolution.
        serviceLocator.RegisterType<IAssembliesReferenceProviderService, AssembliesReferenceProviderService>(RegistrationType.Singleton);
        // Documents are keyed by model-specific closed types, so a caller picks SOAP, Postman or
        // Swagger by asking for IWebDocument<IClientInfo<...>> with the matching activity model.
        serviceLocator.RegisterType<IWebDocument<IClientInfo<SoapActivityModel>>, SoapDocument>(RegistrationType.Instance);
        serviceLocator.RegisterType<IWebDocument<IClientInfo<PostmanActivityModel>>, PostmanDocument>(RegistrationType.Instance);
        serviceLocator.RegisterType<IWebDocument<IClientInfo<SwaggerActivityModel>>, SwaggerDocument>(RegistrationType.Instance);
        // Client infos use the same per-model keying; through IClientInfo's covariance each can
        // afterwards be handled as IClientInfo<BaseActivityModel>.
        serviceLocator.RegisterType<IClientInfo<SoapActivityModel>, SoapClientInfo>(RegistrationType.Instance);
        serviceLocator.RegisterType<IClientInfo<SwaggerActivityModel>, SwaggerClientInfo>(RegistrationType.Instance);
        serviceLocator.RegisterType<IClientInfo<PostmanActivityModel>, PostmanClientInfo>(RegistrationType.Instance);
        serviceLocator.RegisterType<ICompilerBuilder, CompilerBuilder>(RegistrationType.Instance);
        // Each format's loader is registered under its own interface rather than one shared loader
        // contract.
        serviceLocator.RegisterType<IPostmanDocumentLoader, PostmanDocumentLoader>(RegistrationType.Singleton);
        serviceLocator.RegisterType<ISoapDocumentLoader, SoapDocumentLoader>(RegistrationType.Singleton);
        serviceLocator.RegisterType<ISwaggerDocumentLoader, SwaggerDocumentLoader>(RegistrationType.Singleton);
        serviceLocator.RegisterType<IActivitiesGeneratorService, ActivitiesGeneratorService>(RegistrationType.Singleton);
        serviceLocator.RegisterType<IPostmanHttpClientFactory, PostmanHttpClientFactory>(RegistrationType.Singleton);
    }
}
