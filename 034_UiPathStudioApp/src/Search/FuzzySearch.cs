/*
 * Scores how closely search text matches target text and reports a match once the score exceeds
 * 0.001. HasFuzzyMatch sums weighted scores over several target/search pairs. It sends each pair
 * either to IsFuzzyEqual, which layers exact, prefix, substring, initial-letter, word and
 * whole-string Jaro-Winkler checks, or to the narrower IsBasicMatch. Each scorer keeps the best
 * score it finds rather than adding its checks together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.App.Search
{
    public static class FuzzySearch
    {
        /// <summary>
        /// Scores must be strictly above this to count as a match, which in practice separates any
        /// hit from none.
        /// </summary>
        private const double MatchIndexThreshold = 0.001;
        private const double DifferentiatorScaleFactor = 0.02;
        /// <summary>
        /// UI culture names for which IsBasicMatch also tries prefix and substring matching; the
        /// lookup is exact, so names such as zh-TW or ko-KR are not included.
        /// </summary>
        private static readonly HashSet<string> cultureNamesWithSymbols = new HashSet<string>() { "ko", "ja", "zh-CN" };
        /// <summary>
        /// Each pair's score is divided by its 1-based position, so earlier pairs weigh more: 0.98
        /// for the first and 0.98 for the second add up to 0.98 + 0.49 = 1.47. Pairs with a null
        /// side add nothing, and a failed fuzzy check does not fall back to the basic one.
        /// </summary>
        public static bool HasFuzzyMatch((string? targetString, string? searchString, bool isFuzzyEqual)[] searchItems,
            out double matchIndex, SearchOptions searchOptions = SearchOptions.Default,
            double jaroWinklerThreshold = 0.89, double wordMatchingThreshold = 0.80)
        {
            matchIndex = 0;
            for (int i = 0; i < searchItems.Length; i++)
            {
                if (searchItems[i].targetString == null || searchItems[i].searchString == null) continue;
                if (searchItems[i].isFuzzyEqual)
                {
                    if (searchItems[i].targetString.IsFuzzyEqual(searchItems[i].searchString, out double tempMatchIndex, searchOptions, jaroWinklerThreshold, wordMatchingThreshold))
                    {
                        matchIndex += tempMatchIndex / (i + 1);
                    }
                    continue;
                }
                if (searchItems[i].targetString.IsBasicMatch(searchItems[i].searchString, out double basicMatchIndex))
                {
                    matchIndex += basicMatchIndex / (i + 1);
                }
            }

            return matchIndex > MatchIndexThreshold;
        }
        
        public static bool IsFuzzyEqual(this string targetString, string searchString,
            out double matchIndex, SearchOptions searchOptions = SearchOptions.Default, 
            double jaroWinklerThreshold = 0.89, double wordMatchingThreshold = 0.80)
        {
            matchIndex = 0;
            if (targetString is null || searchString is null)
            {
                return false;
            }

            // Split() with no arguments cuts on whitespace, so doubled spaces give empty words,
            // and an empty search word counts as a prefix of any target word.
            var searchWords = searchString.ToLower(System.Globalization.CultureInfo.CurrentUICulture)
                .Split();
            var targetWords = targetString.ToLower(System.Globalization.CultureInfo.CurrentUICulture)
                .Split();

            searchString = searchString.ToLower(System.Globalization.CultureInfo.CurrentUICulture);
            targetString = targetString.ToLower(System.Globalization.CultureInfo.CurrentUICulture);

            if (targetString.IsSimpleMatch(searchString, out double simpleMatchIndex, searchOptions))
            {
                matchIndex = Math.Max(matchIndex, simpleMatchIndex);
            }

            // Each character of the search string is treated as a word and checked against the
            // target-word initials. Example: "ab" against "add branch" matches 2 of 2 on both
            // sides, so the score becomes at least 0.95 and the method returns at once; against
            // "add big cat" it matches 2 of 3 target words, 0.67, which is below 0.8.
            if (FirstCharsMatch(searchString.Select(c => c.ToString()).ToArray(),
                targetWords, wordMatchingThreshold))
            {
                matchIndex = Math.Max(matchIndex, 0.95);
                return true;
            }

            if (ArrayMatch(searchWords, targetWords, out double newMatchIndex, jaroWinklerThreshold,
                wordMatchingThreshold))
            {
                matchIndex = Math.Max(matchIndex, newMatchIndex);
            }

            if (searchString.Length > 2)
            {
                var tempMatchIndex = JaroWinkler.RateSimilarity(searchString, targetString);
                if (tempMatchIndex >= jaroWinklerThreshold)
                {
                    matchIndex = Math.Max(matchIndex, tempMatchIndex);
                }

                // This subtracts 0.02 × (1 − similarity) even when the similarity missed the
                // threshold, so equal word-level scores are ordered by whole-string closeness:
                // 0.98 with a similarity of 0.6 becomes 0.972.
                if (matchIndex > 0.5)
                {
                   matchIndex += - DifferentiatorScaleFactor + DifferentiatorScaleFactor * tempMatchIndex;
                }
            }

            return matchIndex > MatchIndexThreshold;
        }

        /// <summary>
        /// Returns the first fixed score that applies: 1 for equality, 0.99 for a prefix, 0.98 for
        /// a substring or regex match. Both callers pass lower-cased text.
        /// </summary>
        private static bool IsSimpleMatch(this string targetString, string searchString,
            out double matchIndex, SearchOptions searchOptions = SearchOptions.Default)
        {
            matchIndex = 0;

            if (targetString.Equals(searchString))
            {
                matchIndex = 1;
                return true;
            }

            if (targetString.StartsWith(searchString))
            {
                matchIndex = 0.99;
                return true;
            }

            try
            {
                var regex = SearchHelper.GetSearchRegex(searchString, searchOptions);
                if (targetString.Contains(searchString) || SearchHelper.Match(targetString, regex))
                {
                    matchIndex = 0.98;
                    return true;
                }
            }
            catch (ArgumentException)
            {
                // For special characters the search can fail.
            }

            return matchIndex > MatchIndexThreshold;
        }

        /// <summary>
        /// Lower-cases with the current culture rather than the UI culture and uses no
        /// initial-letter or whole-string check. Word matching here runs with fixed 0.89 and 0.80
        /// thresholds, and only for search strings of three or more characters, spaces included.
        /// </summary>
        private static bool IsBasicMatch(this string targetString, string searchString, out double matchIndex)
        {
            matchIndex = 0;
            if (targetString is null || searchString is null)
            {
                return false;
            }
            searchString = searchString.ToLower();
            targetString = targetString.ToLower();

            if (targetString.Equals(searchString))
            {
                matchIndex = 1;
                return true;
            }
            var currentCultureName = System.Globalization.CultureInfo.CurrentUICulture.Name;
            if (cultureNamesWithSymbols.Contains(currentCultureName))
            {
                if (targetString.IsSimpleMatch(searchString, out double tempMatchIndex, SearchOptions.None))
                {
                    matchIndex = Math.Max(matchIndex, tempMatchIndex);
                    if (matchIndex > MatchIndexThreshold)
                        return true;
                }
            }

            var searchWords = searchString.ToLower().Split();
            var targetWords = targetString.ToLower().Split();
            if (searchString.Length > 2
                && ArrayMatch(searchWords, targetWords, out var newMatchIndex, 0.89, 0.80, false))
            {
                matchIndex = newMatchIndex;
            }

            return matchIndex > MatchIndexThreshold;
        }

        /// <summary>
        /// Target words are scanned from just after the previous match, so matches keep the search
        /// order and each target word is used once; a search word with no match is skipped. The
        /// first target word that is equal (0.98), similar above the threshold (its similarity) or
        /// prefixed by the word (0.95) is taken, and with skipFuzzyMatch only equality counts. The
        /// score averages the matched words, and success needs the matched share to reach
        /// wordMatchingThreshold, so 3 of 4 words (0.75) fails at 0.80.
        /// </summary>
        private static bool ArrayMatch(string[] searchWords, string[] targetWords, out double matchIndex, double jaroWinklerThreshold = 0.89, double wordMatchingThreshold = 0.80, bool skipFuzzyMatch = false)
        {
            int descriptorMatchCount = 0;
            int lastIndex = 0;
            matchIndex = 0;
            foreach (var word in searchWords)
            {
                for (int j = lastIndex; j < targetWords.Length; j++)
                {
                    var descriptorWord = targetWords[j];
                    var tempMatchIndex = JaroWinkler.RateSimilarity(word, descriptorWord);
                    if (descriptorWord.Equals(word))
                    {
                        matchIndex += 0.98;
                        descriptorMatchCount++;
                        lastIndex = j + 1;
                        break;
                    }

                    if (skipFuzzyMatch) continue;
                    if (JaroWinkler.RateSimilarity(word, descriptorWord) > jaroWinklerThreshold)
                    {
                        matchIndex += tempMatchIndex;
                        descriptorMatchCount++;
                        lastIndex = j + 1;
                        break;
                    }

                    if (!descriptorWord.StartsWith(word)) continue;
                    matchIndex += 0.95;
                    descriptorMatchCount++;
                    lastIndex = j + 1;
                    break;
                }
            }

            matchIndex /= descriptorMatchCount;
            return (descriptorMatchCount / (double)searchWords.Length) >= wordMatchingThreshold;
        }

        /// <summary>
        /// Uses the same ordered scan with prefixes only and gives no score. The match count must
        /// reach the threshold against both word counts, so a short query cannot match a target
        /// with many words.
        /// </summary>
        private static bool FirstCharsMatch(string[] searchWords, string[] targetWords, double wordMatchingThreshold)
        {
            int descriptorMatchCount = 0;
            int lastIndex = 0;
            foreach (var word in searchWords)
            {
                for (int j = lastIndex; j < targetWords.Length; j++)
                {
                    var descriptorWord = targetWords[j];
                    if (descriptorWord.StartsWith(word))
                    {
                        descriptorMatchCount++;
                        lastIndex = j + 1;
                        break;
                    }
                }
            }

            return descriptorMatchCount / (double)targetWords.Length >= wordMatchingThreshold
                && descriptorMatchCount / (double)searchWords.Length >= wordMatchingThreshold;
        }
    }
}
