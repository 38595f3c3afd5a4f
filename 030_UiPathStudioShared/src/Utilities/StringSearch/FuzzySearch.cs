/*
 * Decides whether a search string loosely matches a target and puts a score in matchIndex. Tiers
 * run from strongest to weakest: exact equality 1, prefix 0.99, substring or regex match 0.98, and
 * initial letters 0.95. Then come a word-by-word score and a whole-string Jaro-Winkler score. Any
 * of the first four tiers returns at once. The last two each count only if they pass their
 * threshold, and the higher one is kept.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

using UiPath.Studio.Contracts;

namespace UiPath.Studio.Shared.Utilities.StringSearch
{
    public static class FuzzySearch
    {
        public static bool IsFuzzyEqual(this string targetString, string searchString, out double matchIndex,
            SearchOptions searchOptions = SearchOptions.IgnoreCase,
            double jaroWinklerThreshold = 0.89,
            double wordMatchingThreshold = 0.8)
        {
            matchIndex = 0;

            // Null on either side returns false with matchIndex 0.
            if (targetString == null || searchString == null)
            {
                return false;
            }

            // Split() with no arguments breaks on any whitespace and keeps empty entries, so two
            // spaces in a row produce an empty word.
            var searchWords = searchString.ToLower().Split();
            var targetWords = targetString.ToLower().Split();

            // Both sides are lowercased whatever searchOptions says; the options only reach
            // GetSearchRegex.
            searchString = searchString.ToLower();
            targetString = targetString.ToLower();

            if (targetString.Equals(searchString))
            {
                matchIndex = 1;
                return true;
            }

            if (targetString.StartsWith(searchString))
            {
                //target begins with search
                matchIndex = 0.99;
                return true;
            }

            var searchRegex = SearchHelper.GetSearchRegex(searchString, searchOptions);
            if ((targetString.Contains(searchString) || SearchHelper.Match(targetString, searchRegex)))
            {
                matchIndex = 0.98;
                return true;
            }

            // Each search character acts as a word that must start a target word, in order. For
            // example, "ws" against "write state" pairs w with write and s with state; 2 of 2 is
            // at least 0.8, so the score is 0.95.
            if (FirstCharsMatch(searchString.Select(c => c.ToString()).ToArray(), targetWords, wordMatchingThreshold))
            {
                matchIndex = 0.95;
                return true;
            }

            // A failed word match adds nothing. Only a passing one contributes its average.
            if (ArrayMatch(searchWords, targetWords, jaroWinklerThreshold, wordMatchingThreshold, out var arrayMatchIndex))
            {
                matchIndex = Math.Max(matchIndex, arrayMatchIndex);
            }

            // The whole lowercased strings are also compared. A score at or above the threshold
            // (0.89 by default) can beat the word score.
            var jaroMatchIndex = JaroWinkler.RateSimilarity(searchString, targetString);
            if (jaroMatchIndex >= jaroWinklerThreshold)
            {
                matchIndex = Math.Max(matchIndex, jaroMatchIndex);
            }

            // True only when one of the last two tiers produced a score.
            return matchIndex > 0.001;
        }

        private static bool ArrayMatch(string[] searchWords, string[] targetWords, double jaroWinklerThreshold, double wordMatchingThreshold, out double matchIndex)
        {
            // previousMatch enforces order: each search word is looked for only after the target
            // word matched by the previous one. So each target word is used at most once, and word
            // order matters.
            var numberOfMatches = 0;
            var previousMatch = 0;
            matchIndex = 0.0;
            foreach (var searchWord in searchWords)
            {
                for (var matches = previousMatch; matches < targetWords.Length; matches++)
                {
                    var targetWord = targetWords[matches];

                    double currentTermMatchIndex = JaroWinkler.RateSimilarity(searchWord, targetWord);

                    // Checks run in this order and the first success stops the scan. An exact word
                    // scores 1, Jaro-Winkler strictly above the threshold scores its similarity,
                    // and a prefix scores 0.95.
                    if (targetWord.Equals(searchWord))
                    {
                        matchIndex += 1;
                        numberOfMatches++;
                        previousMatch = matches + 1;
                        break;
                    }
                    else if (JaroWinkler.RateSimilarity(searchWord, targetWord) > jaroWinklerThreshold)
                    {
                        matchIndex += currentTermMatchIndex;
                        numberOfMatches++;
                        previousMatch = matches + 1;
                        break;
                    }
                    else if (targetWord.StartsWith(searchWord))
                    {
                        matchIndex += 0.95;
                        numberOfMatches++;
                        previousMatch = matches + 1;
                        break;
                    }
                    else
                    {
                        continue;
                    }
                }
            }

            // The score averages matched words only; the return value checks what share of search
            // words matched. For "get mail" against "get imap mail": get matches exactly, imap
            // scores about 0.67 against mail and is skipped, and mail matches exactly. That gives
            // (1+1)/2 = 1 with 2/2 matched.
            matchIndex /= numberOfMatches;

            return numberOfMatches / (double)searchWords.Length >= wordMatchingThreshold;
        }

        /// <summary>
        /// Runs the same in-order scan as ArrayMatch but only tests prefixes and produces no score.
        /// </summary>
        private static bool FirstCharsMatch(string[] searchWords, string[] targetWords, double wordMatchingThreshold)
        {
            var numberOfMatches = 0;
            var previousMatch = 0;

            foreach (var searchWord in searchWords)
            {
                for (var matches = previousMatch; matches < targetWords.Length; matches++)
                {
                    var targetWord = targetWords[matches];

                    if (targetWord.StartsWith(searchWord))
                    {
                        numberOfMatches++;
                        previousMatch = matches + 1;
                        break;
                    }
                    else
                    {
                        continue;
                    }
                }
            }

            return (double)numberOfMatches / (double)searchWords.Length >= wordMatchingThreshold;
        }
    }
}
