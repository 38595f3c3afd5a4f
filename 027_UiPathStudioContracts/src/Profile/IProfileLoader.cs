using System.Collections.Generic;

namespace UiPath.Studio.Contracts.Profile
{
  /// <summary>
  /// Service for loading/saving profiles and selecting an active one
  /// </summary>
  public interface IProfileLoader
  {
    IEnumerable<IProfile> LoadProfiles();

    string LoadActiveProfileKey();

    void SaveActiveProfileKey(string activeProfileKey);
  }
}
