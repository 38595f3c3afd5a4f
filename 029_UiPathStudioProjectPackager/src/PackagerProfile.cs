/*
 * Supplies a fixed console profile that users cannot select. Every flag is on except three
 * compiler-related keys, no key has any values, and user settings are ignored.
 */
using UiPath.Studio.Contracts.Profile;

namespace UiPath.Studio.ProjectPackager;

public sealed class PackagerProfile : IProfile
{
    public string ProfileKey => "Console";

    public string DisplayName => "Console";

    public bool IsUserSelectable => false;

    public bool GetFlag(string key)
    {
        // Unknown keys fall through to true, so any flag not listed here reads as enabled.
        return key switch
        {
            "UseCompilerV3" => false,
            "RunCompilersInParallel" => false,
            "GenerateSourcesForDebug" => false,
            _ => true
        };
    }

    public bool GetFlag(string key, bool ignoreUserSettings)
    {
        return GetFlag(key);
    }

    public IEnumerable<string> GetValues(string key)
    {
        return Enumerable.Empty<string>();
    }

    public bool IsAvailable => true;
}
