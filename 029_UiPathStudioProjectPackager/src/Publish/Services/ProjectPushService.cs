/*
 * Publishes built packages to a feed and reports a localized success message. Publish collects the
 * main package path, plus the runtime package path when there is one, into a single push request.
 * It hands that request to PushPackageAsync, which picks the Orchestrator or NuGet uploader by the
 * feed's publish method, and formats the result into a message. PushPackageAsync also stores the
 * request's access token in a field that both GetAccessToken overloads return.
 */
using static UiPath.Models.NuGetFeed;
using UiPath.NuGet;
using UiPath.Project;
using UiPath.RestAPI;
using UiPath.Studio.App.Publish;
using UiPath.Studio.Contracts.Publish;
using UiPath.Studio.Orchestrator.Feeds.Services;
using UiPath.Studio.ProjectPackager.Publish.Models;
using UiPath.Studio.Workflow.Shared.LocalizationResources;
using PublishResult = UiPath.Studio.App.Publish.PublishResult;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    public sealed class ProjectPushService : IProjectPushService, IAccessTokenProvider, IPublisher
    {
        private readonly IOrchestratorPackageUploader _orchestratorUploader;
        private readonly INuGetPackageUploader _nuGetUploader;
        private readonly IPerformanceLog _performanceLog;
        /// <summary>
        /// Null until the first PushPackageAsync call; each later call overwrites it.
        /// </summary>
        private string _publishToken;

        public ProjectPushService(IOrchestratorPackageUploader orchestratorUploader, INuGetPackageUploader nuGetUploader, IPerformanceLog performanceLog)
        {
            this._orchestratorUploader = orchestratorUploader;
            this._nuGetUploader = nuGetUploader;
            this._performanceLog = performanceLog;
        }

        public async Task<PublishResult> Publish(BuildPackageResult package, IPublishSettings publishSettings, CancellationToken cancellationToken)
        {
            // The message is a format template, filled below with the output type name, package
            // id, version, feed URL and feed folder path, in that order.
            var success = publishSettings.FeedModel.PublishMethod == PackagePublishMethod.Orchestrator
                ? strings.PublishOrchestrator_SuccessMessage
                : strings.PublishLocal_SuccessMessage;
            var outputType = GetPublishOutputTypeName(publishSettings.PublishOutputType);
            // The interval is disposed when Publish returns or throws, so it covers the whole
            // push.
            using var scope = this._performanceLog.TrackInterval($"PublishMethod: {publishSettings.FeedModel.PublishMethod}, outputType: {outputType}", "Publish", false);
            var pushRequest = new PushPackagesRequest
            {
                FeedModel = publishSettings.FeedModel
            };
            pushRequest.PackagesPaths.Add(package.NuGetFilePath);
            // The runtime package is pushed only when the build produced one with an id, and it
            // goes after the main package.
            if (package.RuntimePackage.Id != null)
            {
                pushRequest.PackagesPaths.Add(package.RuntimePackageFilePath);
            }

            try
            {
                var result = await this.PushPackageAsync(pushRequest, publishSettings.TimeoutInSeconds, cancellationToken);

                string publishFeedFolderPath = null;
                if (pushRequest.FeedModel.FeedUrl != null)
                {
                    var uri = new Uri(pushRequest.FeedModel.FeedUrl);
                    publishFeedFolderPath = uri.IsFile ? uri.LocalPath : uri.AbsolutePath;
                }

                success = string.Format(success,
                    outputType,
                    result.Packages.First().Id,
                    result.Packages.First().Version,
                    publishSettings.FeedModel.FeedUrl,
                    publishFeedFolderPath);
            }
            catch (Exception ex)
            {
                // Any failure in the try block is rethrown as InvalidOperationException naming the
                // id read from the main package path. This includes cancellation, an empty result
                // package list and an unparsable feed URL.
                var firstPackage = Utils.GetPackageInfo(pushRequest.PackagesPaths.First());
                throw new InvalidOperationException(string.Format(UiPath.Studio.Workflow.Shared.LocalizationResources.strings.Publish_Error, firstPackage.Id, ex.Message), ex);
            }

            return new PublishResult
            {
                PublishMessage = success,
                PackResult = package
            };
        }

        public Task<PublishPackagesResult> PushPackageAsync(PushPackagesRequest pushRequest, int timeoutSeconds, CancellationToken cancellationToken)
        {
            this._publishToken = pushRequest.AccessToken;
            // An unknown publish method throws directly from this call rather than returning a
            // faulted task, because the method is not async.
            return pushRequest.FeedModel.PublishMethod switch
            {
                PackagePublishMethod.Orchestrator => this.PublishThroughServiceAsync(pushRequest, timeoutSeconds, cancellationToken),
                PackagePublishMethod.NuGet => this._nuGetUploader.UploadAsync(pushRequest, timeoutSeconds),
                _ => throw new InvalidOperationException(),
            };
        }

        private Task<PublishPackagesResult> PublishThroughServiceAsync(PushPackagesRequest pushRequest, int timeout, CancellationToken cancellationToken)
        {
            return this._orchestratorUploader.UploadAsync(pushRequest.PackagesPaths, pushRequest.FeedModel, pushRequest.TenantId, timeout, cancellationToken);
        }

        private static string GetPublishOutputTypeName(PublishOutputType publishOutputType)
        {
            // Process, Tests, Objects and any other output type fall back to the workflow project
            // name.
            return publishOutputType switch
            {
                PublishOutputType.Library => strings.LibraryProjectType_Name,
                PublishOutputType.Template => strings.TemplateProjectType_Name,
                _ => strings.WorkflowProjectType_Name
            };
        }

        /// <summary>
        /// Both overloads return the token stored by the last push, whatever the refresh flag or
        /// scope.
        /// </summary>
        public Task<string> GetAccessToken(bool shouldRefresh, CancellationToken cancellationToken = default)
        {
            return Task.FromResult(this._publishToken);
        }

        public Task<string> GetAccessToken(bool shouldRefresh, string scope, CancellationToken cancellationToken = default)
        {
            return Task.FromResult(this._publishToken);
        }
    }
}
