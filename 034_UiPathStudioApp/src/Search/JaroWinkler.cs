/*
 * Scores string similarity with Jaro-Winkler in two steps. GetCommonCharacters counts characters
 * that match within a window and how many of them are out of order. RateSimilarity turns those
 * counts into the Jaro score, then raises it for up to four shared leading characters. Null input
 * scores 0 and identical strings score 1 before any counting.
 */
using System;

namespace UiPath.Studio.App.Search;

/// <summary>
/// C# implementation of the Jaro-Winkler distance (S1,S2) = Dw = Dj + (L * p * (1 - Dj))
/// </summary>
public static class JaroWinkler
{
    private const double defaultMismatchScore = 0.0;
    private const double defaultMatchScore = 1.0;
    private const double scalingFactor = 0.05;

    /// <summary>
    /// Method to compare a word against another and return the Jaro-Winkler distance.
    /// </summary>
    /// <param name="firstWord">First word for comparison.</param>
    /// <param name="secondWord">Second word for comparison.</param>
    public static double RateSimilarity(this string firstWord, string secondWord)
    {
        if (firstWord == null || secondWord == null) return defaultMismatchScore;

        if (firstWord == secondWord) return defaultMatchScore;

        // The window is half the longer length minus one; for 6-character words it is 2. When the
        // longer word has one character the window is -1 and nothing can match, so two different
        // single characters score 0.
        var range = Math.Max(firstWord.Length, secondWord.Length) / 2 - 1;
        var (common, transpositions) = GetCommonCharacters(firstWord, secondWord, range);

        if (common == 0) return defaultMismatchScore;

        // Example MARTHA vs MARHTA: 6 common characters and 1 transposition give 6/18 + 6/18 +
        // 5/18 ≈ 0.944.
        var jaroSimilarity = common / (3.0 * firstWord.Length) + common / (3.0 * secondWord.Length) + (common - transpositions) / (3.0 * common);

        var commonPrefix = 0.0;

        // Each equal leading character, up to four, adds 0.05 of the remaining gap. MARTHA and
        // MARHTA share three, adding 3 × 0.05 × 0.056 ≈ 0.008 for a score of about 0.961.
        for (var i = 0; i < Math.Min(Math.Min(firstWord.Length, secondWord.Length), 4); i++)
        {
            if (firstWord[i] != secondWord[i]) break;
            commonPrefix += scalingFactor * (1 - jaroSimilarity);
        }

        return jaroSimilarity + commonPrefix;
    }

    private static (int common, int transpositions) GetCommonCharacters(string? firstWord, string? secondWord, int separationDistance)
    {
        var commonCount = 0;
        var transpositionCount = 0;

        if (firstWord == null || secondWord == null) return (0, 0);

        var firstWordLength = firstWord.Length;
        var secondWordLength = secondWord.Length;

        var commonFlags = new bool[firstWordLength];
        var matchedFlags = new bool[secondWordLength];

        // First pass: each character of the first word claims the earliest unclaimed equal
        // character of the second word within the window. Because of this, a second-word character
        // is matched at most once.
        for (var i = 0; i < firstWordLength; i++)
        {
            var end = Math.Min(i + separationDistance, secondWordLength - 1);

            for (var j = Math.Max(0, i - separationDistance); j <= end; j++)
            {
                if (matchedFlags[j] || firstWord[i] != secondWord[j]) continue;

                commonFlags[i] = matchedFlags[j] = true;
                commonCount++;
                break;
            }
        }

        if (commonCount == 0) return (0, 0);

        var secondWordIndex = 0;

        // Second pass walks both sets of matched characters in order, and each position where they
        // differ counts as half a transposition, hence the division by 2 on return. The inner
        // while stays in range because both words have the same number of flagged characters.
        for (var firstWordIndex = 0; firstWordIndex < firstWordLength; firstWordIndex++)
        {
            if (!commonFlags[firstWordIndex]) continue;

            while (!matchedFlags[secondWordIndex])
            {
                secondWordIndex++;
            }

            if (firstWord[firstWordIndex] != secondWord[secondWordIndex]) transpositionCount++;

            secondWordIndex++;
        }

        if (firstWord.Length > secondWord.Length) transpositionCount += 2 * (firstWord.Length - secondWord.Length);

        return (commonCount, transpositionCount / 2);
    }
}
