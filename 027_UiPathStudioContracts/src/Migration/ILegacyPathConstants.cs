using UiPath.Studio.Contracts.Interfaces;

namespace UiPath.Studio.Contracts.Migration
{
  /// <summary>
  /// Exposes well-known paths used by Studio for custom items
  /// </summary>
  public interface ILegacyPathConstants
  {
    string SettingsFilePath { get; }
    string UsageHistoryFilePath { get; }
    string PluginsFolder { get; }
    string FavoriteActivitiesXml { get; }
    string RecentActivitiesXml { get; }
  }
}
