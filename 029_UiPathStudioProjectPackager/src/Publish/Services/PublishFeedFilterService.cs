/*
 * Decides which publish feeds a project may target by combining the governance-allowed feed types,
 * the publish settings, and each feed's target and supported output types. The public IsAccepted
 * and GetAcceptedFeeds both delegate to a private IsAccepted. That method applies, in order, the
 * null and default checks, the settings' allowed targets, the governance rules per target, and
 * finally output-type compatibility. ApplyMassFilter is separate and narrows a feed list using the
 * current Orchestrator folder.
 */
using static UiPath.Models.NuGetFeed;
using UiPath.Studio.Contracts.Publish;
using UiPath.Studio.Orchestrator.Common.Services;
using UiPath.Studio.Plugin.Workflow.Contracts.Governance;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    public sealed class PublishFeedFilterService : IPublishFeedFilterService
    {
        private readonly IOrchestratorConfigService _orchestratorConfigService;
        private readonly IPublishWorkflowGovernanceService _publishWorkflowGovernanceService;

        public PublishFeedFilterService(IOrchestratorConfigService orchestratorConfigService, IPublishWorkflowGovernanceService publishWorkflowGovernanceService)
        {
            this._orchestratorConfigService = orchestratorConfigService;
            this._publishWorkflowGovernanceService = publishWorkflowGovernanceService;
        }

        /// <summary>
        /// Each access queries governance again; nothing is cached.
        /// </summary>
        public bool AllowLocalFeed => this._publishWorkflowGovernanceService.GetAllowedPublishFeeds().Contains(PublishFeedType.Local);

        public bool AllowCustomFeed => this._publishWorkflowGovernanceService.GetAllowedPublishFeeds().Contains(PublishFeedType.Custom);

        public bool IsAccepted(FeedModel feed, Studio.Contracts.Publish.PublishSettings settings)
        {
            return IsAccepted(feed, settings, this._publishWorkflowGovernanceService.GetAllowedPublishFeeds());
        }

        public IReadOnlyCollection<FeedModel> GetAcceptedFeeds(IEnumerable<FeedModel> feeds, Studio.Contracts.Publish.PublishSettings settings)
        {
            // Fetched once so that governance is not queried for every feed.
            var allowedFeedTypes = this._publishWorkflowGovernanceService.GetAllowedPublishFeeds();
            return feeds.Where(o => IsAccepted(o, settings, allowedFeedTypes)).ToList();
        }

        private bool IsAccepted(FeedModel feed, Studio.Contracts.Publish.PublishSettings settings, IEnumerable<PublishFeedType> allowedFeedTypes)
        {
            if (feed is null || settings is null)
            {
                return false;
            }

            // A feed whose publish method is the enum's default value is never accepted.
            if (feed.PublishMethod == default)
            {
                return false;
            }

            if (!IsAcceptedByPublishSettings(feed, settings))
            {
                return false;
            }

            if (feed.PublishTarget == PublishTarget.Orchestrator)
            {
                // For libraries, a non-shared Orchestrator feed needs the personal workspace feed
                // type and a shared one needs the tenant feed type. Processes need the tenant
                // processes type. Other output types pass this block.
                if (settings.PublishOutputType == PublishOutputType.Library && !feed.IsShared && !allowedFeedTypes.Contains(PublishFeedType.OrchestratorTenantPersonalWorkspace))
                {
                    return false;
                }

                if (settings.PublishOutputType == PublishOutputType.Library && feed.IsShared && !allowedFeedTypes.Contains(PublishFeedType.OrchestratorTenant))
                {
                    return false;
                }

                if (settings.PublishOutputType == PublishOutputType.Process && !allowedFeedTypes.Contains(PublishFeedType.OrchestratorTenantProcesses))
                {
                    return false;
                }
            }

            if (feed.PublishTarget == PublishTarget.Robot && !allowedFeedTypes.Contains(PublishFeedType.Robot))
            {
                return false;
            }

            if (feed.PublishTarget == PublishTarget.Remote)
            {
                // A remote feed that lists Library among its supported output types also needs the
                // tenant feed type, and every remote feed needs the Remote type.
                if (!allowedFeedTypes.Contains(PublishFeedType.OrchestratorTenant) && feed.SupportedPublishOutputTypes?.Contains(PublishOutputType.Library) == true)
                {
                    return false;
                }

                if (!allowedFeedTypes.Contains(PublishFeedType.Remote))
                {
                    return false;
                }
            }

            // When this is set, feeds that passed the governance checks skip the output-type
            // compatibility checks.
            if (settings.IncludeAllPredefinedFeedModels)
            {
                return true;
            }

            // A feed's own supported output list, when present, takes precedence over its feed
            // type.
            return feed.SupportedPublishOutputTypes != null
                ? CheckCompatibilityBySupportedPublishOutputTypes(feed, settings.PublishOutputType)
                : CheckCompatibilityByFeedType(feed, settings.PublishOutputType);
        }

        public IReadOnlyCollection<FeedModel> ApplyMassFilter(IReadOnlyCollection<FeedModel> feeds)
        {
            var folder = this._orchestratorConfigService.GetCurrentOrchestratorFolder();
            // Without a current folder, only feeds whose target is not an Orchestrator target are
            // kept.
            if (folder is null)
            {
                return feeds.Where(f => !f.PublishTarget.IsOrchestrator()).ToList();
            }

            // With a folder, remote feeds are dropped. Then the feed the folder reports as
            // closest, chosen from the full list, is added back if the list does not already
            // contain it.
            var res = feeds.Where(f => f.PublishTarget != PublishTarget.Remote).ToList();
            var closetFeed = folder.GetClosestFeed(feeds);
            if (closetFeed != null && !res.Contains(closetFeed))
            {
                res.Add(closetFeed);
            }

            return res;
        }

        private static bool CheckCompatibilityBySupportedPublishOutputTypes(FeedModel feed, PublishOutputType publishOutputType)
        {
            if (!feed.SupportedPublishOutputTypes.Contains(publishOutputType))
            {
                return false;
            }

            // Objects can be published to neither Robot nor Orchestrator targets, even when the
            // feed lists that type.
            if (publishOutputType == PublishOutputType.Objects)
            {
                return feed.PublishTarget != PublishTarget.Robot && feed.PublishTarget != PublishTarget.Orchestrator;
            }

            return true;
        }

        private static bool CheckCompatibilityByFeedType(FeedModel feed, PublishOutputType publishOutputType)
        {
            // A feed with no type passes. For example, Tests maps to ProcessFeed, so a feed of
            // type LibraryFeed is rejected for tests.
            if (feed.Type != null && feed.Type != GetFeedType(publishOutputType))
            {
                return false;
            }

            switch (publishOutputType)
            {
                case PublishOutputType.Tests:
                    // Tests may go to any target except Robot.
                    return feed.PublishTarget != PublishTarget.Robot;
                case PublishOutputType.Objects:
                    return feed.PublishTarget != PublishTarget.Robot && feed.PublishTarget != PublishTarget.Orchestrator;
            }

            return true;
        }

        private static FeedType GetFeedType(PublishOutputType publishOutputType)
        {
            return publishOutputType switch
            {
                PublishOutputType.Library => FeedType.LibraryFeed,
                PublishOutputType.Objects => FeedType.LibraryFeed,
                PublishOutputType.Template => FeedType.LibraryFeed,
                _ => FeedType.ProcessFeed
            };
        }

        private static bool IsAcceptedByPublishSettings(FeedModel feed, Studio.Contracts.Publish.PublishSettings settings)
        {
            // A null or empty allowed-target list means no restriction. Otherwise, a feed without
            // a target, or with a target outside the list, is rejected.
            if (settings.AllowedTargets?.Count > 0)
            {
                if (feed.PublishTarget == null)
                {
                    return false;
                }

                if (!settings.AllowedTargets.Contains(feed.PublishTarget.Value))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
