/*
 * Package uploader that skips pushing: UploadAsync ignores the config and returns an already
 * completed task.
 */
using System.Threading.Tasks;
using UiPath.Studio.ProjectPackager.Publish.Services;
using UiPath.Studio.ProjectPackager.Publish.Models;

namespace UiPath.Studio.ProjectPackager.Packager.Services;

internal sealed class NoPushNugetUploader : INuGetPackageUploader
{
    public Task UploadAsync(IPushPackageConfig pushConfig)
    {
        return Task.CompletedTask;
    }
}
