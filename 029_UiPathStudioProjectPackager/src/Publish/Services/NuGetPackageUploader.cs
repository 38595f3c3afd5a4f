/*
 * Pushes the requested packages to the feed's URL with its API key and the given timeout, then
 * reports success along with package info read from each pushed file.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using NuGet;
using UiPath.NuGet;
using UiPath.Studio.App.Publish;
using UiPath.Studio.ProjectPackager.Publish.Models;

namespace UiPath.Studio.ProjectPackager.Publish.Services;

public sealed class NuGetPackageUploader : INuGetPackageUploader
{
    public async Task<PublishPackagesResult> UploadAsync(
        PushPackagesRequest pushRequest, int timeout)
    {
        await UiPath.NuGet.Utils.PublishPackage(pushRequest.PackagesPaths, pushRequest.FeedModel.FeedUrl, pushRequest.FeedModel.ApiKey, timeout);

        // Built only after the push call returns, and always marked as successful.
        var result = new PublishPackagesResult(true, new List<Package>(), null);

        foreach (var path in pushRequest.PackagesPaths)
        {
            result.Packages.Add(Utils.GetPackageInfo(path));
        }

        return result;
    }
}
