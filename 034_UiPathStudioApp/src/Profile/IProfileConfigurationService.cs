using System.Collections.Generic;
using UiPath.Studio.Contracts.Profile;

namespace UiPath.Studio.App.Profile;

public interface IProfileConfigurationService
{
    /// <summary>
    /// Updates the context based on the requested profile and returns it
    /// </summary>
    IProfile ActivateProfile(string profileKey, bool saveActiveProfile);

    void SaveActiveProfile(string profileKey);

    /// <summary>
    /// Returns available profiles that can be selected (ex: portable activated)
    /// </summary>
    IEnumerable<IProfile> SelectableProfiles { get; }

    /// <summary>
    /// All available profiles
    /// </summary>
    IEnumerable<IProfile> AvailableProfiles { get; }

    void LoadProfiles();
    string GetProfileFromSettings();
}
