/*
 * Version matcher for patterns that float inside the prerelease label, where the last label
 * segment may be numeric or text. The constructor records which label position floats and
 * precomputes one range for text labels. The class also overrides the two methods that supply
 * numeric ranges. VersionMatches reads the candidate's label at the floating position and tests it
 * against the inherited NumericRanges if it parses as an integer, and against the text range
 * otherwise.
 */
using UiPath.Studio.Analyzer.Models.Utils;
using NuGet.Versioning;
using System;
using System.Collections.Generic;
using System.Linq;

namespace UiPath.Studio.RulesLibrary.Rules.Utils.VersionPatternMatchers.VersionMatchers;

internal sealed class ReleaseVersionMatcher : FloatingVersionMatcherBase
{
    /// <summary>
    /// A run of the letter z, appended to build a high upper bound for text labels that share a
    /// prefix.
    /// </summary>
    private static readonly string MaxSupportedIdentifier = "zzzzzzzzzzzzzzzzzzzzzzzzz";

    private readonly List<VersionRange> StringVersions;

    /// <summary>
    /// Zero-based position of the floating label, which is the last label of the minimum version.
    /// </summary>
    private readonly int _lastLabelIndex;

    public ReleaseVersionMatcher(string packageVersionPattern, FloatRange floatRange)
        : base(packageVersionPattern, floatRange)
    {
        StringVersions = GetStringVersions(floatRange);
        _lastLabelIndex = floatRange.MinVersion.ReleaseLabels.Count() - 1;
    }

    public override bool VersionMatches(NuGetVersion version)
    {
        // A candidate with too few labels has nothing at the floating position and never matches.
        if (version.ReleaseLabels.Count() <= _lastLabelIndex) return false;

        // Only whether the label parses as an integer matters here; the parsed number itself is
        // not used.
        bool isInt = int.TryParse(version.ReleaseLabels.ElementAt(_lastLabelIndex), out int number);

        return isInt ?
            NumericRanges.Any(x => x.Satisfies(version)) :
            StringVersions.Any(x => x.Satisfies(version));
    }

    protected override VersionRange GetEntireNumericIdentifier(FloatRange floatRange)
    {
        string releasePrefix = floatRange.OriginalReleasePrefix;
        var minVersion = floatRange.MinVersion;
        NuGetVersion max = string.IsNullOrEmpty(releasePrefix) ?
            IncrementRevision(minVersion) :
            AddNewMaxLabelIdentifier(minVersion, releasePrefix);


        // Unlike the other matchers, the lower bound is the minimum version itself, label
        // included.
        return new VersionRange(floatRange.MinVersion,
            true,
            max);
    }

    protected override List<VersionRange> GetPartialNumericIdentifiers(FloatRange floatRange)
    {
        NuGetVersion minVersion = floatRange.MinVersion;
        // A last label that is text yields no partial ranges.
        bool isInt = int.TryParse(minVersion.ReleaseLabels.Last(), out int intLabel);

        return isInt ? GetIntLabelVersionRanges(minVersion, intLabel) : [];
    }

    private static NuGetVersion IncrementRevision(NuGetVersion minVersion)
    {
        return new NuGetVersion(minVersion.Major,
            minVersion.Minor,
            minVersion.Patch,
            minVersion.Revision + 1);
    }

    private static NuGetVersion AddNewMaxLabelIdentifier(NuGetVersion minVersion, string currentRelease)
    {
        return new NuGetVersion(minVersion.Major,
            minVersion.Minor,
            minVersion.Patch,
            $"{currentRelease.Trim(RulePackagesConstants.VersionSeparator)}{RulePackagesConstants.VersionSeparator}{MaxSupportedIdentifier}");
    }

    private List<VersionRange> GetIntLabelVersionRanges(NuGetVersion minVersion, int intLabel)
    {
        string labelExcludingFloating = string.Empty;
        // Every label except the last is written out with an IdentifierSeparator after it, so
        // labels ["beta", "12"] give "beta" plus one separator and leave 12 free to vary.
        for (int j = 0; j < minVersion.ReleaseLabels.Count() - 1; j++)
        {
            labelExcludingFloating += $"{minVersion.ReleaseLabels.ElementAt(j)}{RulePackagesConstants.IdentifierSeparator}";
        }

        // Each pair from RangePairBuilder becomes one label range under the minimum version's
        // Major.Minor.Patch.
        return [.. RangePairBuilder.GetRanges(intLabel, true)
            .Select(x => GetRangeForIntPartialLabel(minVersion, labelExcludingFloating, x.Min, x.Max))];
    }

    private VersionRange GetRangeForIntPartialLabel(NuGetVersion minVersion, string partialLabel, int minIdentifier, int maxIdentifier)
    {
        NuGetVersion min = new(minVersion.Major,
            minVersion.Minor,
            minVersion.Patch,
            partialLabel + minIdentifier.ToString());
        NuGetVersion max = new(minVersion.Major,
            minVersion.Minor,
            minVersion.Patch,
            partialLabel + maxIdentifier.ToString());

        // The numeric identifiers are written into the label as text, and this constructor
        // excludes the upper label.
        return new VersionRange(min, true, max);
    }

    private static List<VersionRange> GetStringVersions(FloatRange floatRange)
    {
        var minVersion = floatRange.MinVersion;
        // A single range from the minimum version to a label made of the original prefix followed
        // directly by the z run. No separator is added, unlike AddNewMaxLabelIdentifier, which
        // trims the prefix and inserts one.
        return [new VersionRange(floatRange.MinVersion, true, GetMaxStringIdentifierForCurrent(minVersion, floatRange.OriginalReleasePrefix))];
    }

    private static NuGetVersion GetMaxStringIdentifierForCurrent(NuGetVersion minVersion, string currentRelease)
    {
        return new NuGetVersion(minVersion.Major, minVersion.Minor, minVersion.Patch, $"{currentRelease}{MaxSupportedIdentifier}");
    }
}
