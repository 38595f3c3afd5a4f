/*
 * Builds either a publish service bound to a publisher or a pack-only helper service, both from
 * publish settings.
 */
using UiPath.Studio.Contracts.Publish;
using UiPath.Studio.ProjectPackager.Publish.Models;
using UiPath.Studio.ProjectPackager.Publish.Services.Interfaces;
using UiPath.Studio.Workflow.Shared.Project.Interfaces;

namespace UiPath.Studio.ProjectPackager.Publish.Services;

public interface IPublishServiceFactory
{
    IPublishService BuildForPublish(IPublishSettings publishSettings, IPublisher publisher);

    IPackagerHelperService BuildForPack(IPublishSettings publishSettings);
}
