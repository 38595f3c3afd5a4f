/*
 * Picks a default feed from the predefined ones: the first feed targeting local processes, else
 * the first feed whose target is not the enum default, else null.
 */
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.Contracts.Publish;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    public sealed class BusinessDefaultFeedSelector : DefaultFeedSelector
    {
        public override FeedModel GetDefault(IReadOnlyCollection<FeedModel> predefinedFeedModels)
        {
            if (predefinedFeedModels is null)
            {
                return null;
            }

            // A null collection also returns null, and a feed left at the default target value is
            // never the fallback.
            return predefinedFeedModels.FirstOrDefault(o => o.PublishTarget == PublishTarget.LocalProcesses) ??
                   predefinedFeedModels.FirstOrDefault(o => o.PublishTarget != default(PublishTarget));
        }
    }
}
