/*
 * Turns the feeds reported by the studio agent proxy into NuGet package sources for restore.
 * GetFeedsForRestore drops feeds whose authentication is None, and GetActivityFeedsForRestore
 * keeps only the Activities type among them. GetServiceActivitySources then wraps each URL as a
 * PackageSource.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using UiPath.Models;
using UiPath.NuGet;

namespace UiPath.Service.Api;

public static class ServicePackageSources
{
    public static async Task<IReadOnlyCollection<NuGetFeed>> GetFeedsForRestore(this IStudioAgentOperations proxy, StudioAgentMessage message) =>
        (await proxy.GetFeeds(message)).Where(f => f.Authentication != NuGetFeed.AuthenticationForRestore.None).ToArray();

    public static async Task<IReadOnlyCollection<NuGetFeed>> GetActivityFeedsForRestore(this IStudioAgentOperations proxy, StudioAgentMessage message) =>
        (await proxy.GetFeedsForRestore(message)).Where(f => f.Type == NuGetFeed.FeedType.Activities).ToArray();

    /// <summary>
    /// Each call asks the proxy for a token; refresh true requests a new token rather than the
    /// current one.
    /// </summary>
    public static Func<bool, CancellationToken, Task<string>> AccessTokenFactory(this IStudioAgentOperations proxy) =>
        (refresh, ct) => proxy.GetAccessToken(new() { Refresh = refresh }, ct);

    /// <summary>
    /// Select is lazy, so every enumeration of the result creates new PackageSource objects from
    /// the already fetched feeds.
    /// </summary>
    public static async Task<IEnumerable<global::NuGet.Configuration.PackageSource>> GetServiceActivitySources(this IStudioAgentOperations proxy,
        StudioAgentMessage message, Func<bool, CancellationToken, Task<string>>? customTokenFactory = null) =>
        (await proxy.GetActivityFeedsForRestore(message))
        .Select(feed =>
            {
                var packageSource = new global::NuGet.Configuration.PackageSource(feed.Url);
                
                // Only feeds with Orchestrator authentication get bearer credentials;
                // customTokenFactory, when given, replaces the proxy's token factory.
                if (feed.Authentication == NuGetFeed.AuthenticationForRestore.Orchestrator)
                    packageSource.Credentials = new CustomHttpCredential(inner => new BearerTokenHandler(inner, customTokenFactory ?? proxy.AccessTokenFactory()));
                return packageSource;
            });
}
