/*
 * Text pieces of a package pattern: the wildcard, the separators for identifier parts, prerelease
 * labels, version numbers and between package and version, and the comparison operators.
 */
namespace UiPath.Studio.Analyzer.Models.Utils;

/// <summary>
/// How package patterns of the package rules are written: "Name&gt;=1.2.*".
/// </summary>
public static class RulePackagesConstants
{
    public const string WildCard = "*";
    public const string IdentifierSeparator = ".";
    public const string PreReleaseSeparator = "-";
    public const char VersionSeparator = '.';
    public const string PackageVersionSeparator = " ";
    public const string GreaterOrEqualToOperator = ">=";
    public const string LessOrEqualToOperator = "<=";
    /// <summary>
    /// Also the first character of GreaterOrEqualToOperator, so a check for "&gt;=" has to come
    /// before a check for this.
    /// </summary>
    public const string GreaterOperator = ">";
    public const string LessOperator = "<";
    public const string EqualsOperator = "=";
}
