/*
 * Contract for publishing a package that is already built, using the given publish settings,
 * asynchronously and with cancellation, and returning a PublishResult.
 */
using UiPath.Studio.Contracts.Publish;
using System.Threading.Tasks;
using System.Threading;
using UiPath.Studio.App.Publish;
using UiPath.Studio.Contracts.Project;
using UiPath.Project;

namespace UiPath.Studio.ProjectPackager.Publish
{
    public interface IPublisher
    {
        Task<PublishResult> Publish(BuildPackageResult package, IPublishSettings publishSettings, CancellationToken cancellationToken);
    }
}
