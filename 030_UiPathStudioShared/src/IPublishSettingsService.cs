/*
 * Asynchronously builds a PublishSettings instance from supplied default settings.
 */
using System.Threading.Tasks;
using UiPath.Studio.Contracts.Publish;
using UiPath.Studio.Shared.ViewModels.Publish;

namespace UiPath.Studio.Shared
{
    public interface IPublishSettingsService
    {
        Task<PublishSettings> CreatePublishSettings(IPublishSettings defaultSettings);
    }
}
