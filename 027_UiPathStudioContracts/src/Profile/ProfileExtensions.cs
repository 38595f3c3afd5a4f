/*
 * Extension helpers that read named boolean flags from a profile. Each one forwards a fixed key to
 * GetFlag.
 */
namespace UiPath.Studio.Contracts.Profile;

public static class ProfileExtensions
{
    public static bool AllowsAdvancedFileOperations(this IProfile profile)
        => profile.GetFlag("AllowAdvancedFileOperations");

    public static bool AllowsMultipleProjectTargets(this IProfile profile)
        => profile.GetFlag("AllowMultipleProjectTargets");
}
