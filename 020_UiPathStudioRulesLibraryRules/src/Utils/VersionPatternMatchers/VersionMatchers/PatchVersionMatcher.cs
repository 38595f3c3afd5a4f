/*
 * Version matcher for patterns that float on the patch number, with major and minor held at the
 * minimum version's values. The entire-identifier range spans every remaining patch of that minor.
 * The partial ranges come from RangePairBuilder pairs seeded with the minimum patch divided by
 * ten.
 */
using NuGet.Versioning;
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.RulesLibrary.Rules.Extensions;

namespace UiPath.Studio.RulesLibrary.Rules.Utils.VersionPatternMatchers.VersionMatchers;

internal sealed class PatchVersionMatcher(string packageVersionPattern, FloatRange floatRange)
    : FloatingVersionMatcherBase(packageVersionPattern, floatRange)
{
    /// <summary>
    /// A minimum of 1.3.7 gives a range that starts at its non-prerelease lower bound and ends just
    /// below 1.3.2147483647.2147483647.
    /// </summary>
    protected override VersionRange GetEntireNumericIdentifier(FloatRange floatRange)
        => new(floatRange.MinVersion.GetNonPreReleaseLowerBound(), true, HighestPatchForCurrentMinor(floatRange.MinVersion));

    protected override List<VersionRange> GetPartialNumericIdentifiers(FloatRange floatRange)
        => RangePairBuilder.GetRanges(floatRange.MinVersion.Patch / 10)
            .Select(x =>
            {
                var minVersion = floatRange.MinVersion;
                // Only the patch varies from pair to pair. The revision is 0 at the lower end and
                // int.MaxValue at the upper end, which is excluded.
                NuGetVersion min = new NuGetVersion(minVersion.Major, minVersion.Minor, x.Min, 0).GetNonPreReleaseLowerBound();
                NuGetVersion max = new NuGetVersion(minVersion.Major, minVersion.Minor, x.Max, int.MaxValue);

                return new VersionRange(min,
                    true,
                    max);
            })
            .ToList();

    private static NuGetVersion HighestPatchForCurrentMinor(NuGetVersion minVersion)
        => new(minVersion.Major, minVersion.Minor, int.MaxValue, int.MaxValue);
}
