/*
 * Wraps a PublishResult so that it can be returned as an INugetPublishResult.
 */
using UiPath.Studio.ProjectPackager.Publish.Models;

namespace UiPath.Studio.ProjectPackager.Publish.Services.Interfaces
{
    public class NugetPublishResult : INugetPublishResult
    {
        public PublishResult InnerResult { get; set; }
    }
}
