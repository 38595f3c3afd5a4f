/*
 * Contract for choosing a default feed from predefined feeds; the overload with a publish target
 * accepts null for that target.
 */
using System.Collections.Generic;
using UiPath.Studio.Contracts.Publish;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    public interface IDefaultFeedSelector
    {
        FeedModel GetDefault(IReadOnlyCollection<FeedModel> predefinedFeedModels);
        FeedModel GetDefault(IReadOnlyCollection<FeedModel> predefinedFeedModels, PublishTarget? publishType);
    }
}
