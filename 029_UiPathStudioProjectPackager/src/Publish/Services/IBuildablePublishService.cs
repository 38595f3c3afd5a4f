/*
 * Fluent builder contract. Each With method supplies one collaborator (validation, settings
 * configuration, compiler, pack processor, publisher or output type) and returns an
 * IBuildablePublishService, so calls can be chained. BuildPublisher then produces the full publish
 * service, or BuildPackagerHelper produces the packaging helper.
 */
using UiPath.Studio.ProjectPackager.Publish.Models;
using UiPath.Studio.Contracts.Publish;
using UiPath.Studio.Contracts;
using UiPath.Studio.ProjectCompiler.Interfaces;
using UiPath.Studio.ProjectPackager.Publish.Services.Interfaces;
using UiPath.Studio.Workflow.Shared.Project.Interfaces;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    public interface IBuildablePublishService
    {
        IBuildablePublishService WithValidation(IPublishValidationService validationService);

        IBuildablePublishService WithSettingsConfigurator(IProjectPublishSettingsService publishSettingsService);

        IBuildablePublishService WithCompiler(IProjectCompilerService compiler);

        IBuildablePublishService WithProcessor(IPackProcessor packProcessor);

        IBuildablePublishService WithPublisher(IPublisher publisher);

        IBuildablePublishService WithPublishOutputType(PublishOutputType publishOutputType);

        IPublishService BuildPublisher();

        IPackagerHelperService BuildPackagerHelper();
    }
}
