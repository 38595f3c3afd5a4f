using System.Text.RegularExpressions;

namespace UiPath.Studio.RulesLibrary.Rules.Utils;

internal static class ParameterUtils
{
    /// <summary>
    /// Whether a value matches a rule parameter's pattern, ignoring case; "*" in the pattern
    /// stands for any run of characters.
    /// </summary>
    internal static bool Matches(string pattern, string value)
    {
        if (pattern == null || value == null)
        {
            return false;
        }

        var regex = "^" + Regex.Escape(pattern.Trim()).Replace(@"\*", ".*") + "$";
        return Regex.IsMatch(value, regex, RegexOptions.IgnoreCase);
    }
}
