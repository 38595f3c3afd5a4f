/*
 * Holds string keys for code generation options. Through nameof, the first three equal their own
 * names, and the last one is "connections".
 */
namespace UiPath.Studio.CodedWorkflow.Shared.Models
{
    public static class CodeGenerationOptionsConstants
    {
        public const string AccessToken = nameof(AccessToken);
        public const string ResourceUrl = nameof(ResourceUrl);
        public const string IsConnectionsFlagEnabled = nameof(IsConnectionsFlagEnabled);
        public const string ConnectionsArgsScope = "connections";
    }
}
