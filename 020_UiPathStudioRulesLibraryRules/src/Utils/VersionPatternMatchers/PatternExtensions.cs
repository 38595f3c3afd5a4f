/*
 * Extension helpers that apply one matcher's MatchesPackage to a set of package references, either
 * filtering them or checking that none match.
 */
using UiPath.Studio.Analyzer.Models;

namespace UiPath.Studio.RulesLibrary.Rules.Utils.VersionPatternMatchers;

internal static class PatternExtensions
{
    public static IEnumerable<IPackageReference> GetMatchingPackages(this PackageVersionMatcher matcher,
        IEnumerable<IPackageReference> packageReferences)
    {
        return packageReferences.Where(matcher.MatchesPackage);
    }

    public static bool NotMatchesAnyPackage(this PackageVersionMatcher matcher,
        IEnumerable<IPackageReference> packageReferences)
    {
        // An empty reference list yields true.
        return !packageReferences.Any(matcher.MatchesPackage);
    }
}
