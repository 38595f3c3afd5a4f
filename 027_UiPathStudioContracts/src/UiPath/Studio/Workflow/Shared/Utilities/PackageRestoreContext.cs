/*
 * Turns package source descriptions into NuGet sources for a restore and records whether
 * configured sources are used as well.
 */
using System.Net.Http;

using NuGet.Configuration;

using UiPath.NuGet;
using UiPath.Service.Api;
using UiPath.Studio.Contracts.Packaging;

namespace UiPath.Studio.Workflow.Shared.Utilities;
public class PackageRestoreContext
{
    public PackageRestoreContext(IEnumerable<PackageSourceInfo> sources = null, bool includeConfiguredSources = true)
    {
        IncludeConfiguredSources = includeConfiguredSources;
        // Select is deferred, so each enumeration of Sources builds new PackageSource objects;
        // null input gives an empty sequence.
        Sources = sources?.Select(ToNuGetPackageSources) ?? [];
    }

    public bool IncludeConfiguredSources { get; }
    public IEnumerable<PackageSource> Sources { get; }

    private static PackageSource ToNuGetPackageSources(PackageSourceInfo sourceInfo)
    {
        var source = new PackageSource(sourceInfo.Source)
        {
            AllowInsecureConnections = true
        };
        if (sourceInfo.TokenFactory is not null)
        {
            // Sources with a token factory get credentials that wrap the HTTP handler in a
            // BearerTokenHandler built from that factory; others have no credentials set.
            source.Credentials = new CustomHttpCredential(inner => new BearerTokenHandler(inner, sourceInfo.TokenFactory));
        }

        return source;
    }
}
