/*
 * Parses rule pattern strings into PackageVersionMatcher objects. A pattern is a bare token with
 * no operator, a wildcard pattern, or a name, operator and version; each goes to the matcher class
 * for its operator. Patterns with no recognised operator are dropped. The results are put in a
 * list, so every pattern is parsed, and any parse error is thrown, during GetMatchers.
 */
using UiPath.Studio.Analyzer.Models.Utils;
using System.Text.RegularExpressions;

namespace UiPath.Studio.RulesLibrary.Rules.Utils.VersionPatternMatchers;

internal static class VersionMatcherFactory
{
    /// <summary>
    /// A pattern made only of word characters, dots and hyphens, such as a plain package name, is
    /// treated as having no operator.
    /// </summary>
    private static readonly Regex NoOperatorRegex = new Regex(@"^[\w_.-]+$");

    /// <summary>
    /// The first entry whose operator text appears in the pattern wins, so the combined
    /// greater-or-equal and less-or-equal operators are checked before the plain greater and less
    /// operators; if they contain them, reversing the order would pick the wrong matcher.
    /// </summary>
    private static readonly (string Operator, Func<string, PackageVersionMatcher> Matcher)[] OperatorMatchers =
    [
        (RulePackagesConstants.GreaterOrEqualToOperator, GetGreaterOrEqualsToVersionMatcher),
        (RulePackagesConstants.LessOrEqualToOperator, GetLessOrEqualsToVersionMatcher),
        (RulePackagesConstants.GreaterOperator, GetGreaterToVersionMatcher),
        (RulePackagesConstants.LessOperator, GetLessThanVersionMatcher),
        (RulePackagesConstants.EqualsOperator, GetEqualsToVersionMatcher)
    ];

    public static IEnumerable<PackageVersionMatcher> GetMatchers(IEnumerable<string> patterns)
    {
        // ToList forces every pattern to be parsed now, and the null filter removes patterns that
        // had no operator.
        return patterns.Select(GetMatcherFor)
            .Where(x => x != null)!
            .ToList();
    }

    private static PackageVersionMatcher? GetMatcherFor(string pattern)
    {
        if (ContainsNoOperator(pattern))
        {
            // With no equals operator present, ParseArgument returns the whole pattern as the name
            // and a null version, which matches any version.
            return GetEqualsToVersionMatcher(pattern);
        }

        // Wildcard patterns have any comparison operator rewritten to equals, so they always go
        // through the equals matcher's float handling; the matcher's OriginalPattern is then the
        // rewritten string.
        if (pattern.Contains(RulePackagesConstants.WildCard))
        {
            return GetEqualsToVersionMatcher(ReplaceOtherOperatorsWithEquals(pattern));
        }

        foreach (var (operatorChar, matcher) in OperatorMatchers)
        {
            if (pattern.Contains(operatorChar))
            {
                return matcher(pattern);
            }
        }

        // Null here is removed in GetMatchers rather than raising an error.
        return null;
    }

    private static bool ContainsNoOperator(string pattern)
    {
        return NoOperatorRegex.IsMatch(pattern);
    }

    private static string ReplaceOtherOperatorsWithEquals(this string input)
    {
        // The combined operators are replaced before the single ones, so their remaining
        // characters cannot be left behind as a stray operator.
        return input.Replace(RulePackagesConstants.GreaterOrEqualToOperator, RulePackagesConstants.EqualsOperator)
            .Replace(RulePackagesConstants.LessOrEqualToOperator, RulePackagesConstants.EqualsOperator)
            .Replace(RulePackagesConstants.GreaterOperator, RulePackagesConstants.EqualsOperator)
            .Replace(RulePackagesConstants.LessOperator, RulePackagesConstants.EqualsOperator);
    }

    /// <summary>
    /// Written as a string extension so it fits the Func&lt;string, PackageVersionMatcher&gt; slot
    /// in OperatorMatchers; the same holds for the builders below.
    /// </summary>
    private static PackageVersionMatcher GetEqualsToVersionMatcher(this string originalPattern)
    {
        var (packageName, version) = ParseArgument(originalPattern, RulePackagesConstants.EqualsOperator);

        return new EqualsToPackageVersionMatcher(packageName, version, originalPattern);
    }

    private static PackageVersionMatcher GetGreaterToVersionMatcher(this string originalPattern)
    {
        var (packageName, version) = ParseArgument(originalPattern, RulePackagesConstants.GreaterOperator);

        return new GreaterThanPackageVersionMatcher(packageName, version, originalPattern);
    }

    private static PackageVersionMatcher GetGreaterOrEqualsToVersionMatcher(this string originalPattern)
    {
        var (packageName, version) = ParseArgument(originalPattern, RulePackagesConstants.GreaterOrEqualToOperator);

        return new GreaterOrEqualsToPackageVersionMatcher(packageName, version, originalPattern);
    }

    private static PackageVersionMatcher GetLessThanVersionMatcher(this string originalPattern)
    {
        var (packageName, version) = ParseArgument(originalPattern, RulePackagesConstants.LessOperator);

        return new LessThanPackageVersionMatcher(packageName, version, originalPattern);
    }

    private static PackageVersionMatcher GetLessOrEqualsToVersionMatcher(this string originalPattern)
    {
        var (packageName, version) = ParseArgument(originalPattern, RulePackagesConstants.LessOrEqualToOperator);

        return new LessOrEqualsToPackageVersionMatcher(packageName, version, originalPattern);
    }

    private static (string PackageName, string? Version) ParseArgument(string pattern, string expressionOperator)
    {
        // "Name >= 1.0" splits into "Name " and " 1.0", both trimmed. Empty pieces are dropped, so
        // an operator with nothing after it leaves one piece and a null version.
        var argumentValues = pattern.Split([expressionOperator],
            StringSplitOptions.RemoveEmptyEntries);
        switch (argumentValues.Length)
        {
            case 1:
                //if only pattern is present e.g > UiPath.Word.Activities the package is latest
                return (argumentValues[0].Trim(), null);
            case 2:
                //if everything matched
                return (argumentValues[0].Trim(), argumentValues[1].Trim());
            // An operator that appears twice gives three pieces, and a pattern of only the
            // operator gives none; both throw ArgumentException with the localized mismatch
            // message.
            default:
                throw new ArgumentException(string.Format(LocalizationResources.Strings.ST_USG_014_PatternMismatch,
                    expressionOperator));
        }
    }
}
