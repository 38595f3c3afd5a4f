/*
 * Base for package matchers: a package matches when its name fits the allowed name, compared
 * exactly or through a wildcard regex, and its version satisfies the matcher a subclass builds
 * from the version pattern. The version matcher is built lazily on first use.
 */
using System.Text.RegularExpressions;

using NuGet.Versioning;

using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.Analyzer.Models.Utils;

using Lazy = System.Lazy<UiPath.Studio.RulesLibrary.Rules.Utils.VersionPatternMatchers.VersionMatchers.IVersionMatcher>;

namespace UiPath.Studio.RulesLibrary.Rules.Utils.VersionPatternMatchers;

internal abstract class PackageVersionMatcher
{
    private readonly string _allowedName;
    private readonly Lazy _matcher;
    private readonly Regex _wildCardRegex;
    /// <summary>
    /// Text each wildcard in the name expands to: zero or more word characters, dots or hyphens.
    /// </summary>
    private readonly string _supportedCharacters = "[\\w_.-]*";

    protected PackageVersionMatcher(string packageName, string packageVersion, string originalPattern)
    {
        OriginalPattern = originalPattern;
        _allowedName = packageName;
        // Because building is deferred, an invalid version pattern throws on the first
        // MatchesPackage call whose name matches, not at construction.
        _matcher = new Lazy(() => GetVersionMatcher(packageVersion));
        // The name is escaped, then the escaped wildcard is swapped for the character class;
        // anchoring forces the whole name to match, case-insensitively.
        _wildCardRegex = new Regex("^" + Regex.Escape(_allowedName).Replace(Regex.Escape(RulePackagesConstants.WildCard), _supportedCharacters) + "$",
            RegexOptions.IgnoreCase);
    }

    protected abstract VersionMatchers.IVersionMatcher GetVersionMatcher(string packageVersionPattern);

    public string OriginalPattern { get; }

    public bool MatchesPackage(IPackageReference package)
    {
        // The name check short-circuits, so the version is parsed only for name matches;
        // NuGetVersion.Parse throws on a version string it cannot read.
        return MatchesPackageName(package) && _matcher.Value.VersionMatches(NuGetVersion.Parse(package.Version));
    }

    private bool MatchesPackageName(IDependency package)
    {
        // Names without a wildcard are compared whole with culture-invariant, case-insensitive
        // equality.
        if (!_allowedName.Contains(RulePackagesConstants.WildCard))
        {
            return package.Name.Equals(RemoveAnyVersionFilter(_allowedName),
                StringComparison.InvariantCultureIgnoreCase);
        }

        return _wildCardRegex.IsMatch(package.Name);
    }

    private static string? RemoveAnyVersionFilter(string? packageName)
    {
        return packageName?.Replace(RulePackagesConstants.WildCard, string.Empty);
    }
}
