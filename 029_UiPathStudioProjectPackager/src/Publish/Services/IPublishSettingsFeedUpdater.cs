/*
 * Contract that asynchronously fills publish settings with feeds.
 */
using UiPath.Studio.Contracts.Publish;

namespace UiPath.Studio.ProjectPackager.Publish.Services;

public interface IPublishSettingsFeedUpdater
{
    Task UpdateSettingsWithFeeds(PublishSettings settings);
}
