/*
 * Contract that creates publish settings from default settings and a project, or updates existing
 * settings from the same inputs.
 */
using System.Threading.Tasks;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Publish;

namespace UiPath.Studio.ProjectPackager.Publish.Services;

public interface IPublishSettingsService
{
    Task<PublishSettings> CreatePublishSettingsAsync(IPublishSettings defaultSettings, IProject project);
    Task UpdateSettings(PublishSettings settings, IPublishSettings defaultSettings, IProject project);
}
