/*
 * Merges publish-properties history and package-properties history into one interface with no
 * members of its own.
 */
namespace UiPath.Studio.App.Publish.Services.Interfaces;

public interface IPublishSettingsHistoryService : IPublishPropertiesHistoryService, IPackagePropertiesHistoryService
{
}
