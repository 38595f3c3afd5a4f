/*
 * Carries completed-publish arguments with details, and a Handled flag set by listeners.
 */
namespace UiPath.Studio.ProjectPackager.Publish.Services.Interfaces
{
    public class PreviewPublishCompletedArgs
    {
        public PublishCompletedArgs CompletedArgs { get; set; }
        public string Details { get; set; }
        public bool Handled { get; set; }
    }
}
