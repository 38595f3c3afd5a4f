/*
 * Fills publish settings with the feeds a user may pick. It fetches the predefined feeds, keeps
 * the accepted ones, applies the mass filter unless all feeds are requested, sets whether custom
 * and local feeds are allowed, and then re-resolves the selected feed against the new list. The
 * list must be stored in settings before GetMatchingFeedModel runs, because the selection reads it
 * from there.
 */
using System.Linq;
using System.Threading.Tasks;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Publish;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    public sealed class PublishSettingsFeedUpdater : IPublishSettingsFeedUpdater
    {
        private readonly IPredefinedFeedsService _predefinedFeedsService;
        private readonly IDefaultFeedSelector _defaultFeedSelector;
        private readonly IPublishFeedFilterService _feedFilterService;

        public PublishSettingsFeedUpdater(IPredefinedFeedsService orchestratorFeedService,
            IDefaultFeedSelector defaultFeedSelector, IPublishFeedFilterService publishFeedFilterService)
        {
            _predefinedFeedsService = orchestratorFeedService;
            _defaultFeedSelector = defaultFeedSelector;
            _feedFilterService = publishFeedFilterService;

        }

        public async Task UpdateSettingsWithFeeds(PublishSettings settings)
        {
            if (settings == null)
            {
                return;
            }

            var acceptedFeedModels = _feedFilterService.GetAcceptedFeeds(await _predefinedFeedsService.GetFeedsAsync(), settings);

            if (!settings.IncludeAllPredefinedFeedModels)
            {
                acceptedFeedModels = _feedFilterService.ApplyMassFilter(acceptedFeedModels);
            }

            // A non-empty AllowedTargets list decides; otherwise the filter service's own flag
            // applies.
            settings.AllowCustomFeed = CanUseTarget(settings, PublishTarget.CustomFeed) ?? _feedFilterService.AllowCustomFeed;
            settings.AllowLocalFeed = CanUseTarget(settings, PublishTarget.LocalFeed) ?? _feedFilterService.AllowLocalFeed;

            settings.PredefinedFeedModels = acceptedFeedModels.ToList();
            settings.FeedModel = GetMatchingFeedModel(settings);
        }

        /// <summary>
        /// Returns null for a null or empty AllowedTargets, so an empty list means no restriction
        /// rather than allowing nothing.
        /// </summary>
        private static bool? CanUseTarget(
            PublishSettings settings,
            PublishTarget target) =>
            settings.AllowedTargets?.Any() != true
                ? null
                : settings.AllowedTargets.Contains(target);

        private FeedModel? GetMatchingFeedModel(PublishSettings settings)
        {
            var currentFeedModel = settings.FeedModel;
            if (currentFeedModel is null)
            {
                return _defaultFeedSelector.GetDefault(settings.PredefinedFeedModels);
            }

            // A current feed with a URL and the default target is kept as it is; with any other
            // target it must match a predefined feed by both target and URL, or the selection
            // becomes null.
            if (!string.IsNullOrEmpty(currentFeedModel?.FeedUrl))
            {
                if (currentFeedModel.PublishTarget == default(PublishTarget))
                {
                    return currentFeedModel;
                }

                return settings.PredefinedFeedModels.FirstOrDefault(o => o.PublishTarget == currentFeedModel.PublishTarget && o.FeedUrl == currentFeedModel.FeedUrl);
            }

            // A current feed without a URL only supplies its target, and the first predefined feed
            // with that target is chosen, or null if none has it.
            return _defaultFeedSelector.GetDefault(settings.PredefinedFeedModels,
                currentFeedModel.PublishTarget);
        }
    }
}
