using UiPath.NuGet;
using UiPath.Studio.App.Publish;
using UiPath.Studio.Contracts.Publish;

namespace UiPath.Studio.Orchestrator.Feeds.Services
{
    /// <summary>
    /// Uploads packages to a feed of the orchestration server. The server's feeds are NuGet feeds:
    /// the packages are pushed to the feed's url with its API key.
    /// </summary>
    public sealed class OrchestratorPackageUploader : IOrchestratorPackageUploader
    {
        public async Task<PublishPackagesResult> UploadAsync(IEnumerable<string> packagesPaths, FeedModel feedModel, string tenantId, int timeout, CancellationToken cancellationToken)
        {
            var paths = packagesPaths.ToList();
            await Utils.PublishPackage(paths, feedModel.FeedUrl, feedModel.ApiKey, timeout);
            return new PublishPackagesResult(true, paths.Select(Utils.GetPackageInfo).ToList());
        }
    }
}
