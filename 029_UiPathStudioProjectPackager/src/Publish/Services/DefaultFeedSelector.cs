/*
 * Chooses a default feed from a collection of predefined feeds, either preferring Orchestrator or
 * matching one requested target; a null collection returns null from both overloads.
 */
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.Contracts.Publish;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    public class DefaultFeedSelector : IDefaultFeedSelector
    {
        public virtual FeedModel GetDefault(IReadOnlyCollection<FeedModel> predefinedFeedModels)
        {
            if (predefinedFeedModels is null)
            {
                return null;
            }

            // Orchestrator wins; otherwise the first feed whose target is not the enum default, so
            // feeds left at the default target are skipped.
            return predefinedFeedModels.FirstOrDefault(o => o.PublishTarget == PublishTarget.Orchestrator) ??
                   predefinedFeedModels.FirstOrDefault(o => o.PublishTarget != default(PublishTarget));
        }

        public FeedModel GetDefault(IReadOnlyCollection<FeedModel> predefinedFeedModels,
            PublishTarget? publishType)
        {
            if (predefinedFeedModels is null)
            {
                return null;
            }

            // Exact match only, with no fallback, so a target that no feed has returns null.
            return predefinedFeedModels.FirstOrDefault(o => o.PublishTarget == publishType);
        }
    }
}
