/*
 * Pushes packages within a timeout and, as an IAccessTokenProvider, also supplies access tokens.
 */
using UiPath.RestAPI;
using UiPath.Studio.App.Publish;
using UiPath.Studio.ProjectPackager.Publish.Models;

namespace UiPath.Studio.ProjectPackager.Publish.Services;

public interface IProjectPushService : IAccessTokenProvider
{
    Task<PublishPackagesResult> PushPackageAsync(PushPackagesRequest pushRequest, int timeout, CancellationToken cancellationToken);
}
