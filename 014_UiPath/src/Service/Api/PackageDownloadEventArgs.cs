/*
 * Record of a process package's download state, with its URL and a size in bytes that can be null.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using UiPath.NuGet;

namespace UiPath.Service.Api;

public sealed record PackageDownloadEventArgs
{
    public string ProcessKey { get; set; }
    public string Url { get; set; }
    /// <summary>
    /// Serialized as the enum member name rather than its number, so JSON readers see the state by
    /// name.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public PackageDownloadState PackageDownloadState { get; set; }
    public long? PackageSizeInBytes { get; set; }

    public PackageDownloadEventArgs(string processKey, string url, PackageDownloadState packageDownloadState, long? packageSize)
    {
        ProcessKey = processKey;
        Url = url;
        PackageDownloadState = packageDownloadState;
        PackageSizeInBytes = packageSize;
    }
}
