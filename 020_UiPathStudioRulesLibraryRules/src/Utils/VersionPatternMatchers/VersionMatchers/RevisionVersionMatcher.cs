/*
 * Version matcher for patterns that float on the revision number, holding major, minor and patch
 * at the minimum version's values. The entire-identifier range covers every later revision of that
 * patch. The partial ranges turn RangePairBuilder pairs, seeded with the minimum revision divided
 * by ten, into revision ranges.
 */
using NuGet.Versioning;
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.RulesLibrary.Rules.Extensions;

namespace UiPath.Studio.RulesLibrary.Rules.Utils.VersionPatternMatchers.VersionMatchers;

internal sealed class RevisionVersionMatcher(string packageVersionPattern, FloatRange floatRange)
    : FloatingVersionMatcherBase(packageVersionPattern, floatRange)
{
    protected override VersionRange GetEntireNumericIdentifier(FloatRange floatRange)
    => new(floatRange.MinVersion.GetNonPreReleaseLowerBound(), true, HighestRevisionForCurrentPatch(floatRange.MinVersion));

    protected override List<VersionRange> GetPartialNumericIdentifiers(FloatRange floatRange)
        => RangePairBuilder.GetRanges(floatRange.MinVersion.Revision / 10)
            .Select(x =>
            {
                var minVersion = floatRange.MinVersion;
                // The revision is the last numeric part, so the pair's Min and Max are used as
                // they are, with nothing padded after them.
                NuGetVersion min = new NuGetVersion(minVersion.Major, minVersion.Minor, minVersion.Patch, x.Min).GetNonPreReleaseLowerBound();
                NuGetVersion max = new NuGetVersion(minVersion.Major, minVersion.Minor, minVersion.Patch, x.Max);

                return new VersionRange(min,
                    true,
                    max);
            })
            .ToList();

    private static NuGetVersion HighestRevisionForCurrentPatch(NuGetVersion minVersion)
        => new(minVersion.Major, minVersion.Minor, minVersion.Patch, int.MaxValue);
}
