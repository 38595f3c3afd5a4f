/*
 * Turns the version part of an equals pattern into a version matcher: an empty version matches
 * anything, a plain version matches exactly itself, and wildcard forms are parsed by NuGet's
 * FloatRange and dispatched by float behavior to a matcher for the floating position.
 */
using NuGet.Versioning;

using UiPath.Studio.Analyzer.Models.Utils;
using UiPath.Studio.RulesLibrary.Rules.Utils.VersionPatternMatchers.VersionMatchers;

namespace UiPath.Studio.RulesLibrary.Rules.Utils.VersionPatternMatchers;

internal sealed class EqualsToPackageVersionMatcher : PackageVersionMatcher
{
    public EqualsToPackageVersionMatcher(string packageName, string packageVersion, string originalPattern) : base(
        packageName, packageVersion, originalPattern)
    {
    }

    protected override IVersionMatcher GetVersionMatcher(string packageVersionPattern)
    {
        // A name-only pattern arrives here with a null version; a VersionRange with no bounds
        // satisfies every version.
        if (string.IsNullOrEmpty(packageVersionPattern))
        {
            return new SingleVersionMatcher(new VersionRange(null));
        }

        // Anything FloatRange cannot parse ends in NotSupportedException carrying the localized
        // unsupported-pattern message.
        if (!FloatRange.TryParse(packageVersionPattern, out var floatRange))
        {
            throw new NotSupportedException(
                string.Format(LocalizationResources.Strings.ST_USG_014_UnsupportedPattern, packageVersionPattern)
            );
        }

        var minVer = floatRange.MinVersion;

        switch (floatRange.FloatBehavior)
        {
            case NuGetVersionFloatBehavior.None:
                // With no float behavior and no wildcard in the text, "2.0.0" becomes the range
                // [2.0.0, 2.0.0], which only that exact version satisfies.
                if (!packageVersionPattern.Contains(RulePackagesConstants.WildCard))
                {
                    return new SingleVersionMatcher(new VersionRange(minVer, true, minVer, true));
                }

                return new MajorVersionMatcher(packageVersionPattern, floatRange);
            case NuGetVersionFloatBehavior.Major:
                return new MajorVersionMatcher(packageVersionPattern, floatRange);
            case NuGetVersionFloatBehavior.Minor:
                return new MinorVersionMatcher(packageVersionPattern, floatRange);
            case NuGetVersionFloatBehavior.Patch:
                return new PatchVersionMatcher(packageVersionPattern, floatRange);
            case NuGetVersionFloatBehavior.Revision:
                return new RevisionVersionMatcher(packageVersionPattern, floatRange);
            case NuGetVersionFloatBehavior.Prerelease:
                return new ReleaseVersionMatcher(packageVersionPattern, floatRange);
            // AbsoluteLatest and any unlisted behavior fall back to VersionRange.Parse, which
            // throws if the text is not a valid range.
            case NuGetVersionFloatBehavior.AbsoluteLatest:
            default:
                return new SingleVersionMatcher(VersionRange.Parse(packageVersionPattern));
        }
    }
}
