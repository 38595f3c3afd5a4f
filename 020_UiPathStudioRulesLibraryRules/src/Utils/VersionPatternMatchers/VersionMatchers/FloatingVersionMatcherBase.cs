using NuGet.Versioning;

using UiPath.Studio.Analyzer.Models.Utils;

namespace UiPath.Studio.RulesLibrary.Rules.Utils.VersionPatternMatchers.VersionMatchers;

/// <summary>
/// Handles float behaviors
/// For example 1.9.* is considered of type <c>FloatRange</c> because it allows the last version to be any number
/// 1.*, 1.9.* or 1.9.1-* are all supported.
/// </summary>
internal abstract class FloatingVersionMatcherBase : IVersionMatcher
{
    /// <summary>
    /// Gets the pairs of numerics allowed for this float range ex:
    /// 1.* -> 1.0.0 - 1.9999.9999
    /// 1.9.* - > 1.9.0 - 1.9.9999
    /// 1.9.0-* -> 1.9.0-0 - 1.9.0.-99999
    /// </summary>
    protected List<VersionRange> NumericRanges { get; set;}

    protected FloatingVersionMatcherBase(string packageVersionPattern, FloatRange floatRange)
    {
         NumericRanges = GetAllowedNumericRanges(packageVersionPattern, floatRange);
    }

    public virtual bool VersionMatches(NuGetVersion version)
    {
        return NumericRanges.Any(x => x.Satisfies(version));
    }

    /// <summary>
    /// Prepare the list of ranges that this float behavior allows
    /// </summary>
    /// <param name="floatRange">float range object containing the min or max of the version</param>
    /// <returns>a list of version ranges that represent the version given in the float behavior</returns>
    protected List<VersionRange> GetAllowedNumericRanges(string packageVersionPattern, FloatRange floatRange)
    {
        var wildCardCount = packageVersionPattern.Count(x => x.ToString() == RulePackagesConstants.WildCard);
        if (wildCardCount == 0)
        {
            return new List<VersionRange>
            {
                new VersionRange(floatRange.MinVersion, true, floatRange.MinVersion, true)
            };
        }

        if (wildCardCount > 1)
        {
            throw new NotSupportedException(
                string.Format(LocalizationResources.Strings.ST_USG_014_SingleWildCardSupported, RulePackagesConstants.WildCard)
            );
        }

        if (!packageVersionPattern.EndsWith(RulePackagesConstants.WildCard))
        {
            throw new NotSupportedException(
                string.Format(LocalizationResources.Strings.ST_USG_014_WildCardOnlyAtTheEnd, RulePackagesConstants.WildCard)
            );
        }

        if (EntireIdentifierIsWildCard(packageVersionPattern))
        {
            return new List<VersionRange>
            {
                GetEntireNumericIdentifier(floatRange)
            };
        }

        return GetPartialNumericIdentifiers(floatRange);
    }

    private static bool EntireIdentifierIsWildCard(string pattern)
    {
        return pattern == RulePackagesConstants.WildCard ||
               pattern.EndsWith(RulePackagesConstants.IdentifierSeparator + RulePackagesConstants.WildCard) ||
               pattern.EndsWith(RulePackagesConstants.PreReleaseSeparator + RulePackagesConstants.WildCard);
    }

    /// <summary>
    /// Gets the ranges for entirely replaced by wild cards version.
    /// </summary>
    /// <param name="floatRange">float range object containing the min or max of the version</param>
    /// <returns>the version range allowed given the float behavior</returns>
    protected abstract VersionRange GetEntireNumericIdentifier(FloatRange floatRange);

    /// <summary>
    /// Gets the ranges for partially replaced by wild cards version.
    /// Make sure the extra numeric characters are also allowed by checking for this case first
    /// </summary>
    protected abstract List<VersionRange> GetPartialNumericIdentifiers(FloatRange floatRange);
}
