/*
 * Version matcher for patterns that float on the major number, supplying the two kinds of ranges
 * its base class works with. The entire-identifier case accepts every version, and the partial
 * case turns each pair from RangePairBuilder into a range across a block of major numbers.
 */
using NuGet.Versioning;
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.RulesLibrary.Rules.Extensions;

namespace UiPath.Studio.RulesLibrary.Rules.Utils.VersionPatternMatchers.VersionMatchers;

internal sealed class MajorVersionMatcher(string packageVersionPattern, FloatRange floatRange)
    : FloatingVersionMatcherBase(packageVersionPattern, floatRange)
{
    /// <summary>
    /// Null bounds at both ends give an unbounded range, so every version satisfies it.
    /// </summary>
    protected override VersionRange GetEntireNumericIdentifier(FloatRange floatRange)
        => new(null, true, null);

    /// <summary>
    /// Integer division drops the last digit, so a minimum major of 12 passes 1. Each resulting
    /// range starts at the pair's Min major and stops below Max.2147483647.2147483647.2147483647,
    /// because this VersionRange constructor leaves the upper bound exclusive.
    /// </summary>
    protected override List<VersionRange> GetPartialNumericIdentifiers(FloatRange floatRange)
        => RangePairBuilder.GetRanges(floatRange.MinVersion.Major / 10)
            .Select(x =>
            {
                NuGetVersion min = new NuGetVersion(x.Min, 0, 0, 0).GetNonPreReleaseLowerBound();
                NuGetVersion max = new NuGetVersion(x.Max, int.MaxValue, int.MaxValue, int.MaxValue);

                return new VersionRange(min,
                    true,
                    max);
            })
            .ToList();
}
