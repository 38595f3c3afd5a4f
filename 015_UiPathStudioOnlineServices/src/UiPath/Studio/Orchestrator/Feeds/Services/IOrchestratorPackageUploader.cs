using UiPath.Studio.App.Publish;
using UiPath.Studio.Contracts.Publish;

namespace UiPath.Studio.Orchestrator.Feeds.Services;

/// <summary>
/// Uploads packages to a feed of the orchestration server, in the tenant given, within a timeout.
/// </summary>
public interface IOrchestratorPackageUploader
{
    Task<PublishPackagesResult> UploadAsync(IEnumerable<string> packagesPaths, FeedModel feedModel, string tenantId, int timeout, CancellationToken cancellationToken);
}
