/*
 * Wraps one fixed VersionRange and reports a version as matching exactly when that range is
 * satisfied.
 */
using NuGet.Versioning;

namespace UiPath.Studio.RulesLibrary.Rules.Utils.VersionPatternMatchers.VersionMatchers;

internal sealed class SingleVersionMatcher(VersionRange version) : IVersionMatcher
{
    private readonly VersionRange _matchingRange = version;

    public bool VersionMatches(NuGetVersion version) => _matchingRange.Satisfies(version);
}
