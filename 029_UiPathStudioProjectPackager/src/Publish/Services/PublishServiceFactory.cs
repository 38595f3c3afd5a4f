/*
 * Assembles publish and pack services for a project output type from the service resolver. Both
 * paths resolve a buildable service, give it the output type and the processor registered under
 * that type's name, and attach the compiler when the settings require compilation. Publishing then
 * adds validation, the named settings service and the given publisher; packing adds a settings
 * service built around the type's version service. An output type outside the five listed throws
 * ArgumentException.
 */
using System;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Publish;
using UiPath.Studio.ProjectPackager.Publish.Models;
using UiPath.Studio.ProjectCompiler.Interfaces;
using UiPath.Studio.ProjectPackager.Publish.Services.Interfaces;
using UiPath.Studio.Workflow.Shared.Project.Interfaces;
using IPublishSettings = UiPath.Studio.Contracts.Publish.IPublishSettings;

namespace UiPath.Studio.ProjectPackager.Publish.Services;

public sealed class PublishServiceFactory : IPublishServiceFactory
{
    private readonly IProjectCompilerService _compiler;
    private readonly IServiceResolver _serviceResolver;

    public PublishServiceFactory(IServiceResolver serviceResolver, IProjectCompilerService compiler)
    {
        _serviceResolver = serviceResolver;
        _compiler = compiler;
    }

    public IPublishService BuildForPublish(IPublishSettings publishSettings, IPublisher publisher)
    {
        var publishOutputType = publishSettings.PublishOutputType;
        // Every listed type goes to the same builder; the switch only rejects other values.
        IBuildablePublishService service = publishOutputType switch
        {
            PublishOutputType.Library or
                PublishOutputType.Process or
                PublishOutputType.Objects or
                PublishOutputType.Tests or
                PublishOutputType.Template => BuildFor(publishOutputType),
            _ => throw new ArgumentException(nameof(publishOutputType))
        };
        // The compiler is attached before validation, settings and publisher are added.
        service = ConfigurePublishService(publishSettings, service);

        // The validation service can be null for an ExtractAsLibrary request and is passed on as
        // it is.
        var publishService = service
                             .WithValidation(GetValidationService(publishOutputType, publishSettings))
                             .WithSettingsConfigurator(GetSettingsService(publishOutputType))
                             .WithPublisher(publisher)
                             .BuildPublisher();

        return publishService;
    }

    /// <summary>
    /// Built the same way as BuildForPublish, but with no validation or publisher, and it ends in a
    /// packager helper instead of a publisher.
    /// </summary>
    public IPackagerHelperService BuildForPack(IPublishSettings publishSettings)
    {
        var publishOutputType = publishSettings.PublishOutputType;
        IBuildablePublishService service = publishOutputType switch
        {
            PublishOutputType.Library or
                PublishOutputType.Process or
                PublishOutputType.Objects or
                PublishOutputType.Tests or
                PublishOutputType.Template => BuildFor(publishOutputType),
            _ => throw new ArgumentException(nameof(publishOutputType))
        };
        service = ConfigurePublishService(publishSettings, service);

        var publishService = service
                             .WithSettingsConfigurator(GetSettingsServiceForPrePack(publishOutputType))
                             .BuildPackagerHelper();

        return publishService;
    }

    /// <summary>
    /// Named lookups use the enum member name; for example, PublishOutputType.Library resolves the
    /// processor registered as "Library".
    /// </summary>
    private IBuildablePublishService BuildFor(PublishOutputType publishOutputType) =>
        _serviceResolver.ResolveType<IBuildablePublishService>()
                        .WithPublishOutputType(publishOutputType)
                        .WithProcessor(GetProcessor(publishOutputType));

    private IProjectPublishSettingsService GetSettingsService(PublishOutputType publishOutputType) =>
        _serviceResolver.ResolveNamed<IProjectPublishSettingsService>(publishOutputType.ToString());

    /// <summary>
    /// Resolves the type's version service by name, then passes it in to resolve the settings
    /// service, instead of using the named settings service that publishing uses.
    /// </summary>
    private IProjectPublishSettingsService GetSettingsServiceForPrePack(PublishOutputType publishOutputType)
    {
        var publishedVersionService = _serviceResolver.ResolveNamed<IProjectVersionService>(publishOutputType.ToString());
        return _serviceResolver.ResolveType<IProjectPublishSettingsService>(publishedVersionService);
    }

    private IPackProcessor GetProcessor(PublishOutputType publishOutputType) =>
        _serviceResolver.ResolveNamed<IPackProcessor>(publishOutputType.ToString());

    /// <summary>
    /// Only ProjectPublishSettings carry InitiatedBy; any other settings type always gets the named
    /// validation service.
    /// </summary>
    private IPublishValidationService? GetValidationService(PublishOutputType publishOutputType, UiPath.Studio.Contracts.Publish.IPublishSettings publishSettings)
    {
        // Project Library: skip extra validation
        if ((publishSettings as ProjectPublishSettings)?.InitiatedBy is "ExtractAsLibrary")
        {
            return null;
        }

        return _serviceResolver.ResolveNamed<IPublishValidationService>(publishOutputType.ToString());
    }

    /// <summary>
    /// Without required compilation, the service is returned unchanged.
    /// </summary>
    private IBuildablePublishService ConfigurePublishService(IPublishSettings publishSettings, IBuildablePublishService service)
    {
        // Only if compilation is required attach the compiler
        if (publishSettings.IsCompilationRequired)
        {
            service = service.WithCompiler(_compiler);
        }

        return service;
    }
}
