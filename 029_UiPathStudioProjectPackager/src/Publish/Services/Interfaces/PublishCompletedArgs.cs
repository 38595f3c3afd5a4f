/*
 * Reports whether a publish succeeded, with the settings it used and its result.
 */
using UiPath.Studio.Contracts.Publish;

namespace UiPath.Studio.ProjectPackager.Publish.Services.Interfaces
{
    public class PublishCompletedArgs
    {
        public bool Success { get; set; }
        public IPublishSettings Settings { get; set; }
        public IPublishResult Result { get; set; }
    }
}
