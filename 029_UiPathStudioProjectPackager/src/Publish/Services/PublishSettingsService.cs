using UiPath.Shared;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Profile;
using UiPath.Studio.Contracts.Publish;

namespace UiPath.Studio.ProjectPackager.Publish.Services;

public class PublishSettingsService : IPublishSettingsService
{
    private readonly IProjectVersionService _projectVersionService;
    private readonly IPublishSettingsFeedUpdater _publishSettingsFeedUpdater;
    private readonly IProfile _profile;

    public PublishSettingsService(
        IProjectVersionService projectVersionService,
        IPublishSettingsFeedUpdater publishSettingsFeedUpdater,
        IProfile profile)
    {
        _projectVersionService = projectVersionService;
        _publishSettingsFeedUpdater = publishSettingsFeedUpdater;
        _profile = profile;
    }

    /// <summary>
    /// Creates <see cref="PublishSettings"/> instance from <paramref name="defaultSettings"/>.
    /// All needed update operations performed on the new created object.
    /// </summary>
    /// <param name="defaultSettings">The default settings.</param>
    /// <param name="project">The project.</param>
    /// <returns>Updated publish settings.</returns>
    public virtual async Task<PublishSettings> CreatePublishSettingsAsync(IPublishSettings defaultSettings, IProject project)
    {
        var settings = new PublishSettings
        {
            SplitOutput = this.ShouldSplitOutput(defaultSettings, project),
        };
        await this.UpdateSettings(settings, defaultSettings, project);

        return settings;
    }

    /// <summary>
    /// Updates <paramref name="settings"/> with values from <paramref name="defaultSettings"/>.
    /// </summary>
    /// <param name="settings">The settings to be updated.</param>
    /// <param name="defaultSettings">The default settings.</param>
    /// <param name="project">The project.</param>
    public async Task UpdateSettings(PublishSettings settings, IPublishSettings defaultSettings, IProject project)
    {
        PublishSettingsUpdater.Update(defaultSettings, project, settings, this._projectVersionService);

        await this._publishSettingsFeedUpdater.UpdateSettingsWithFeeds(settings);
    }

    /// <summary>
    /// Verifies if a project is to be split into design and runtime packages when publishing.
    /// </summary>
    /// <param name="defaultSettings">The publishing default settings.</param>
    /// <param name="project">The project to be published.</param>
    /// <returns>True if the project should be split.</returns>
    protected virtual bool ShouldSplitOutput(IPublishSettings defaultSettings, IProject project)
    {
        var enableLibrarySplit = this._profile.GetFlag("EnableLibrarySplitToDesignAndRuntime");
        return enableLibrarySplit && defaultSettings.PublishOutputType == PublishOutputType.Library && project.TargetFramework != TargetFramework.Legacy && defaultSettings.SeparateRuntimeDependencies;
    }
}
