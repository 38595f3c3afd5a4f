using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace UiPath.Studio.Contracts.Utils
{
    public static class PathMatchingExtensionMethods
    {
        /// <summary>
        /// Matching path pattern
        /// e.g <c>@"^(.*/)?\.workflows/project\.json$"</c>, will match any path ending with <c>.workflows/project.json</c>
        /// </summary>
        /// <param name="pattern">Pattern</param>
        /// <param name="input">Path</param>
        /// <returns>True or False</returns>
        public static bool IsMatch(this string pattern, string input)
        {
            var regex = new Regex(pattern);
            return regex.IsMatch(input);
        }

        /// <summary>
        /// Matching path patterns
        /// <see cref="IsMatch(string, string)"/>
        /// </summary>
        /// <param name="patterns">Patterns</param>
        /// <param name="input">Path</param>
        /// <returns>True or False</returns>
        public static bool IsMatch(this IEnumerable<string> patterns, string input)
        {
            if (patterns == null)
            {
                return false;
            }

            return patterns.Any(pattern => pattern.IsMatch(input));
        }
    }
}
