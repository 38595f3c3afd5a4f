/*
 * Holds the feed, token and tenant for a push. PackagesPaths has no setter, so callers add paths
 * to its list.
 */
using UiPath.Studio.Contracts.Publish;

namespace UiPath.Studio.ProjectPackager.Publish.Models;

public sealed class PushPackagesRequest
{
    public FeedModel  FeedModel    { get; set; }
    public string     AccessToken  { get; set; }
    public string     TenantId     { get; set; }
    public List<string> PackagesPaths { get; } = new List<string>();
} 
