namespace UiPath.Studio.RulesLibrary.Rules.Utils;

/// <summary>
/// How package patterns of the package rules are written: "Name&gt;=1.2.*".
/// </summary>
internal static class RulePackagesConstants
{
    internal const string WildCard = "*";
    internal const string IdentifierSeparator = ".";
    internal const string PreReleaseSeparator = "-";
    internal const char VersionSeparator = '.';
    internal const string PackageVersionSeparator = " ";
    internal const string GreaterOrEqualToOperator = ">=";
    internal const string LessOrEqualToOperator = "<=";
    internal const string GreaterOperator = ">";
    internal const string LessOperator = "<";
    internal const string EqualsOperator = "=";
}
