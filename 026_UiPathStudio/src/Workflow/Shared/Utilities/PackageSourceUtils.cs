/*
 * Turns a PackageSourceInfo into a NuGet PackageSource for the same source string.
 */
using NuGet.Configuration;

using UiPath.NuGet;
using UiPath.Studio.Contracts.Packaging;
using UiPath.Service.Api;

namespace UiPath.Studio.Workflow.Shared.Utilities
{
    public static class PackageSourceUtils
    {
        public static PackageSource ToNugetPackageSources(this PackageSourceInfo sourceInfo)
        {
            PackageSource pkg = new PackageSource(sourceInfo.Source);
            // With no token factory, Credentials stay unset. Otherwise the credential wraps its
            // inner handler in a BearerTokenHandler that uses that factory.
            if (sourceInfo.TokenFactory is not null)
                pkg.Credentials = new CustomHttpCredential(inner => new BearerTokenHandler(inner, sourceInfo.TokenFactory));
            return pkg;
        }
    }
}
