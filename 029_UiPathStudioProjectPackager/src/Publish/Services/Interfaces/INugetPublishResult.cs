/*
 * Extends a publish result with access to an inner PublishResult value.
 */
using UiPath.Studio.ProjectPackager.Publish.Models;

namespace UiPath.Studio.ProjectPackager.Publish.Services.Interfaces
{
    public interface INugetPublishResult : IPublishResult
    {
        PublishResult InnerResult { get; }
    }
}
