/*
 * Contract for testing whether a NuGet version satisfies a matcher.
 */
using NuGet.Versioning;

namespace UiPath.Studio.RulesLibrary.Rules.Utils.VersionPatternMatchers.VersionMatchers;

internal interface IVersionMatcher
{
    bool VersionMatches(NuGetVersion version);
}
