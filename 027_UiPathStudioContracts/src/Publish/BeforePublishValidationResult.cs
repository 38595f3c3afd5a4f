/*
 * Outcome of a pre-publish check: an error message, its details, and a nullable result flag.
 */
namespace UiPath.Studio.Contracts.Publish
{
    public sealed class BeforePublishValidationResult : IBeforePublishValidationResult
    {
        public string Error { get; set; }
        public string ErrorDetails { get; set; }
        public bool? Result { get; set; }
    }
}
