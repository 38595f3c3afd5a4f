/*
 * Fixed profile for console runs. It is always available, is not user-selectable, reports true for
 * every flag whatever the user settings, and returns no values for any key.
 */
using System.Collections.Generic;
using UiPath.Studio.Contracts.Profile;

namespace UiPath.Workflow.StandaloneAnalyzer;

public class StandaloneAnalyzerProfile : IProfile
{
    public string ProfileKey => "Console";
    public string DisplayName => "Console";
    public bool IsUserSelectable => false;
    public bool IsAvailable => true;
    public bool GetFlag(string key) => true;
    public bool GetFlag(string key, bool ignoreUserSettings) => true;
    public IEnumerable<string> GetValues(string key)
        => new string[0];
}
