/*
 * Builds the search regex from the user's text and option flags, and tests candidate strings
 * against it.
 */
using System.Text.RegularExpressions;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Shared.Utilities
{
    public static class SearchHelper
    {
        public static Regex GetSearchRegex(string searchText, SearchOptions option)
        {
            // Example: the text a.b without the regular expression flag becomes a\.b. With
            // WholeWords it becomes \ba\.b\b, and without CaseSensitive it also matches A.B.
            // Existing \b anchors are not added twice.
            var searchPattern = (option & SearchOptions.IsRegularExpression) == 0 ? Regex.Escape(searchText) : searchText;
            var regexOptions = (option & SearchOptions.CaseSensitive) != 0 ? RegexOptions.None : RegexOptions.IgnoreCase;
            if ((option & SearchOptions.WholeWords) > 0)
            {
                if (!searchPattern.StartsWith(@"\b"))
                    searchPattern = @"\b" + searchPattern;
                if (!searchPattern.EndsWith(@"\b"))
                    searchPattern = searchPattern + @"\b";
            }
            return new Regex(searchPattern, regexOptions);
        }

        public static bool Match(string potentialResult, Regex search)
        {
            // A null string or a null regex counts as no match.
            if (potentialResult == null || search == null)
                return false;

            return search.IsMatch(potentialResult);
        }
    }
}
