/*
 * Contract for uploading the packages described by a push request within an integer timeout.
 */
using UiPath.Studio.App.Publish;
using UiPath.Studio.ProjectPackager.Publish.Models;

namespace UiPath.Studio.ProjectPackager.Publish.Services;

public interface INuGetPackageUploader
{
    Task<PublishPackagesResult> UploadAsync(PushPackagesRequest pushConfig, int timeout);
}
