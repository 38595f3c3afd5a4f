/*
 * Contract for deciding which feeds publishing may use. It checks one feed or a whole set against
 * publish settings, applies a bulk filter that takes no settings, and reports whether local and
 * custom feeds are allowed.
 */
using UiPath.Studio.Contracts.Publish;

using System.Collections.Generic;

namespace UiPath.Studio.ProjectPackager.Publish.Services;

public interface IPublishFeedFilterService
{
    bool AllowLocalFeed { get; }
    bool AllowCustomFeed { get; }

    bool IsAccepted(FeedModel feed, PublishSettings settings);

    IReadOnlyCollection<FeedModel> GetAcceptedFeeds(IEnumerable<FeedModel> feeds, PublishSettings settings);

    IReadOnlyCollection<FeedModel> ApplyMassFilter(IReadOnlyCollection<FeedModel> feeds);
}
