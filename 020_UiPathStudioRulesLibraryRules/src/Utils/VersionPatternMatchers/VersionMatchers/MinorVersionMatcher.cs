/*
 * Version matcher for patterns that float on the minor number, holding the minimum version's major
 * fixed throughout. The entire-identifier range covers the rest of that major. The partial ranges
 * cover blocks of minor numbers derived from the minimum minor divided by ten.
 */
using NuGet.Versioning;
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.RulesLibrary.Rules.Extensions;

namespace UiPath.Studio.RulesLibrary.Rules.Utils.VersionPatternMatchers.VersionMatchers;

internal sealed class MinorVersionMatcher(string packageVersionPattern, FloatRange floatRange)
    : FloatingVersionMatcherBase(packageVersionPattern, floatRange)
{
    /// <summary>
    /// For a minimum of 2.4.0 the range runs from its non-prerelease lower bound up to, but not
    /// including, 2.2147483647.2147483647.2147483647.
    /// </summary>
    protected override VersionRange GetEntireNumericIdentifier(FloatRange floatRange)
        => new(floatRange.MinVersion.GetNonPreReleaseLowerBound(), true, HighestMinorForCurrentMajor(floatRange.MinVersion));

    /// <summary>
    /// A minor of 45 passes 4 to RangePairBuilder. Each pair becomes a range under the same major,
    /// from x.Min.0.0 up to x.Max with the largest patch and revision, and the upper end is
    /// excluded.
    /// </summary>
    protected override List<VersionRange> GetPartialNumericIdentifiers(FloatRange floatRange)
        => RangePairBuilder.GetRanges(floatRange.MinVersion.Minor / 10)
            .Select(x =>
            {
                NuGetVersion min = new NuGetVersion(floatRange.MinVersion.Major, x.Min, 0, 0).GetNonPreReleaseLowerBound();
                NuGetVersion max = new NuGetVersion(floatRange.MinVersion.Major, x.Max, int.MaxValue, int.MaxValue);

                return new VersionRange(min,
                    true,
                    max);
            })
            .ToList();

    private static NuGetVersion HighestMinorForCurrentMajor(NuGetVersion minVersion)
        => new(minVersion.Major, int.MaxValue, int.MaxValue, int.MaxValue);
}
