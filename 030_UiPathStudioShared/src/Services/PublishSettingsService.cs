/*
 * Builds starting publish settings: the current project version, a proposed next version and, when
 * the caller supplies no feed, a feed chosen from those RobotProxy returns. CreatePublishSettings
 * makes a fresh PublishSettings and runs UpdateSettings on it. Derived classes can run
 * UpdateSettings on their own instances and change which feeds are considered by overriding
 * GetFeedType.
 */
using System.Linq;
using System.Threading.Tasks;

using UiPath.Models;
using UiPath.Project;
using UiPath.Service.Api;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Publish;
using UiPath.Studio.Shared.ViewModels.Publish;

using static UiPath.Models.NuGetFeed;

namespace UiPath.Studio.Shared.Services
{
    public class PublishSettingsService : IPublishSettingsService
    {
        protected readonly IProjectService _projectService;

        public PublishSettingsService(IProjectService projectService)
        {
            _projectService = projectService;
        }

        public virtual async Task<PublishSettings> CreatePublishSettings(IPublishSettings defaultSettings)
        {
            var settings = new PublishSettings();
            await UpdateSettings(settings, defaultSettings);
            return settings;
        }

        protected async Task UpdateSettings(PublishSettings settings, IPublishSettings defaultSettings)
        {
            settings.CurrentVersion = _projectService.CurrentProject?.ProjectVersion;

            // The proxy login and feed query happen only when defaultSettings or its FeedModel is
            // null. If no feed fits, FeedModel is set to null.
            if (defaultSettings?.FeedModel == null)
            {
                settings.FeedModel = await CreatePredefinedFeedModel();
            }

            // With no open project, CurrentVersion is null and NewVersion is not computed.
            if (settings.CurrentVersion != null)
            {
                var progressVersion = settings.CurrentVersion.GetVersionMode();
                settings.NewVersion = ProjectVersion.NextVersion(settings.CurrentVersion, progressVersion);
            }

            // defaultSettings is passed to UpdateIfNew last, after the computed values are already
            // in place.
            settings.UpdateIfNew(defaultSettings);
        }

        private async Task<FeedModel> CreatePredefinedFeedModel()
        {
            var selectedFeed = await GetAppropriateFeed(GetFeedType());

            if (selectedFeed == null)
                return null;

            return new FeedModel
            {
                PublishType = selectedFeed.OrchestratorProvided ? PublishTarget.Orchestrator : PublishTarget.CustomNuGetFeed,
                FeedUrl = selectedFeed.Url,
                PublishMethod = selectedFeed.PublishMethod,
                ApiKey = selectedFeed.ApiKey
            };
        }

        private async Task<NuGetFeed> GetAppropriateFeed(FeedType feedType)
        {
            using (var proxy = new RobotProxy())
            {
                // The login is awaited before feeds are requested. The proxy is disposed when the
                // method returns or throws.
                await proxy.LogInUser();

                var feeds = await proxy.GetFeeds();
                var typedFeeds = feeds.Where(f => f.Type == feedType);
                var allPushFeeds = typedFeeds.Where(f => f.PublishMethod != PackagePublishMethod.None);
                var allPullFeeds = typedFeeds.Where(f => f.PublishMethod == PackagePublishMethod.None);

                // Feeds that accept pushes come before pull-only ones (PublishMethod None), each
                // group in the order returned. For example, [A pull-only, B push] yields B. If no
                // feed of the type exists, the result is null.
                return allPushFeeds.Concat(allPullFeeds).FirstOrDefault();
            }
        }

        protected virtual FeedType GetFeedType() => FeedType.User;
    }
}
