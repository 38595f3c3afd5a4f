/*
 * A profile has a key, a display name and flags for selectability and availability. It answers
 * flag lookups by key, with an overload that can ignore user settings, and returns a list of
 * values for a key.
 */
using System.Collections.Generic;

namespace UiPath.Studio.Contracts.Profile
{
  /// <summary>
  /// Interface for accessing profiling flags.
  /// </summary>
  public interface IProfile
  {
    string ProfileKey { get; }

    string DisplayName { get; }

    bool IsUserSelectable { get; }

    bool IsAvailable { get; }

    bool GetFlag(string key);

    bool GetFlag(string key, bool ignoreUserSettings);

    IEnumerable<string> GetValues(string key);
  }
}
