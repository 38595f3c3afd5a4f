/*
 * Groups four string constants; each value equals its field name except ConnectionsArgsScope,
 * which holds the lowercase "connections".
 */
namespace UiPath.Studio.ProjectPackager.Constants
{
    internal static class CodeGenerationOptionsConstants
    {
        public const string AccessToken = "AccessToken";
        public const string ResourceUrl = "ResourceUrl";
        public const string IsConnectionsFlagEnabled = "IsConnectionsFlagEnabled";
        public const string ConnectionsArgsScope = "connections";
    }
}
