/*
 * String keys built with nameof, so each value equals its name; for example, AccessToken is
 * "AccessToken".
 */
namespace UiPath.ActivityPreprocessor.Utils
{
    public static class Constants
    {
        public const string AccessToken = nameof(AccessToken);
        public const string ResourceUrl = nameof(ResourceUrl);
        public const string IsConnectionsFlagEnabled = nameof(IsConnectionsFlagEnabled);
    }
}
