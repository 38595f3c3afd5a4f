/*
 * Builds the Regex used by text search from the user's options, gives help text for a filter
 * count, and tests candidates null-safely.
 */
using System.Text.RegularExpressions;
using UiPath.Studio.Contracts;
using UiPath.Studio.App.LocalizationResources;

namespace UiPath.Studio.App.Search;

public static class SearchHelper
{
    public static Regex GetSearchRegex(string searchText, SearchOptions option)
    {
        // Without the Regex flag the text is escaped, so characters like '.' match literally;
        // MatchCase switches off IgnoreCase.
        var pattern = (option & SearchOptions.Regex) != 0 ? searchText : Regex.Escape(searchText);
        var regexOptions = (option & SearchOptions.MatchCase) != 0 ? RegexOptions.None : RegexOptions.IgnoreCase;

        if ((option & SearchOptions.WholeWords) > 0)
        {
            // Whole-word mode adds \b only where it is missing, so "foo" becomes \bfoo\b and an
            // already bounded pattern is left as is.
            if (!pattern.StartsWith("\\b")) pattern = "\\b" + pattern;

            if (!pattern.EndsWith("\\b")) pattern = pattern + "\\b";
        }

        return new Regex(pattern, regexOptions);
    }

    public static string GetFilterCountHelpText(int count)
    {
        switch (count)
        {
            case 0:
                return strings.FilterButtonHelpText_NoFilters;
            case 1:
                return strings.FilterButtonHelpText_SingleFilter;
            default:
                return string.Format(strings.FilterButtonHelpText_MultipleFilters, count);
        }
    }

    public static bool Match(string? potentialResult, Regex? search)
    {
        // A null candidate or a null regex counts as no match.
        if (potentialResult == null || search == null) return false;

        return search.IsMatch(potentialResult);
    }
}
