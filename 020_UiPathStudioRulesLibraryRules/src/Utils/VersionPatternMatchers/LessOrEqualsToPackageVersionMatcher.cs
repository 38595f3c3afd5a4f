/*
 * Builds an inclusive upper-bound matcher with no lower bound: for 3.0.0, versions up to and
 * including 3.0.0 match; an empty version matches any.
 */
using NuGet.Versioning;

using UiPath.Studio.Analyzer.Models.Utils;
using UiPath.Studio.RulesLibrary.Rules.Utils.VersionPatternMatchers.VersionMatchers;

namespace UiPath.Studio.RulesLibrary.Rules.Utils.VersionPatternMatchers;

internal sealed class LessOrEqualsToPackageVersionMatcher : PackageVersionMatcher
{
    public LessOrEqualsToPackageVersionMatcher(string packageName, string packageVersion, string originalPattern) : base(
        packageName, packageVersion, originalPattern)
    {
    }

    protected override IVersionMatcher GetVersionMatcher(string packageVersionPattern)
    {
        if (string.IsNullOrEmpty(packageVersionPattern))
        {
            return new SingleVersionMatcher(new VersionRange(null));
        }

        // Null minimum means no lower bound; the final true keeps the maximum itself inside the
        // range.
        return new SingleVersionMatcher(new VersionRange(null, true, maxVersion: new NuGetVersion(packageVersionPattern), true));
    }
}
