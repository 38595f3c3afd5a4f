/*
 * Fills in the version fields on publish settings. The current version comes from the project;
 * when there is one, the next version is computed from the version mode, update type and
 * prerelease suffix. The default settings are applied last.
 */
using UiPath.Project;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Publish;

namespace UiPath.Studio.ProjectPackager.Publish.Services;

public static class PublishSettingsUpdater
{
    public static void Update(
        IPublishSettings defaultSettings,
        IProject project,
        UiPath.Studio.Contracts.Publish.PublishSettings publishSettings,
        IProjectVersionService projectVersionService)
    {
        var versionUpdateType = (publishSettings ?? defaultSettings).VersionUpdateType;
        publishSettings.CurrentVersion = project?.ProjectVersion;

        // With no project or no project version, NewVersion is not computed here.
        if (publishSettings.CurrentVersion != null)
        {
            var versionMode = projectVersionService.GetVersionMode(publishSettings);
            publishSettings.NewVersion = ProjectVersion.NextVersion(
                publishSettings.CurrentVersion,
                versionMode,
                versionUpdateType,
                publishSettings.PrereleaseSuffix);
        }

        publishSettings.Update(defaultSettings);
    }
}
