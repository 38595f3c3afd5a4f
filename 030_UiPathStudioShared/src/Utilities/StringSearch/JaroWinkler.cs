/*
 * Scores how alike two strings are, up to 1, as a Jaro similarity plus a prefix bonus.
 * GetCommonCharacters pairs equal characters within a distance window and counts out-of-order
 * pairs. RateSimilarity turns those counts into the score. FuzzySearch passes the search text
 * first and the target second.
 */
using System;

namespace UiPath.Studio.Shared.Utilities.StringSearch
{
    public static class JaroWinkler
    {
        const double defaultMismatchScore = 0.0;
        const double defaultMatchScore = 1;
        const double scalingFactor = 0.05;

        public static double RateSimilarity(this string firstWord, string secondWord)
        {
            if (firstWord == null || secondWord == null)
            {
                return 0.0;
            }
            // Equal strings, two empty ones included, score 1 before any counting.
            if (firstWord == secondWord)
                return defaultMatchScore;

            // The window is half the longer length minus one, using integer division, so two
            // six-letter words get 2. One-character words get -1, so no pairs form and two
            // different single characters score 0.
            var halfLength = Math.Max(firstWord.Length, secondWord.Length) / 2 - 1;
            int commonChars, transpositions;
            (commonChars, transpositions) = GetCommonCharacters(firstWord, secondWord, halfLength);

            if (commonChars == 0)
                return defaultMismatchScore;

            // The Jaro part averages three shares: common characters in each word, and common
            // characters that appear in matching order.
            double similarityScore = ((commonChars / (3.0 * firstWord.Length))
                                          + (commonChars / (3.0 * secondWord.Length))
                                          + ((commonChars - transpositions) / (3.0 * commonChars)));

            double jaroWinklerScore = 0;
            // Each of up to 4 equal leading characters adds 0.05 of the remaining gap to 1, so the
            // result never exceeds 1. For martha and marhta: 6 common characters, 1 transposition,
            // and Jaro 0.944. Three equal leading letters then add 3 × 0.05 × 0.056 ≈ 0.008,
            // giving about 0.953.
            for (var i = 0; i < Math.Min(Math.Min(firstWord.Length, secondWord.Length), 4); i++)
            {
                if (firstWord[i] != secondWord[i])
                {
                    break;
                }
                jaroWinklerScore += scalingFactor * (1 - similarityScore);
            }

            return similarityScore + jaroWinklerScore;
        }

        static (int commonChars, int transpositions) GetCommonCharacters(string firstWord, string secondWord, int separationDistance)
        {
            var numberOfCommonChars = 0;
            var numberOfTranspositions = 0;
            if (firstWord == null || secondWord == null)
            {
                return (0, 0);
            }

            var lengthFirstString = firstWord.Length;
            var lengthSecondString = secondWord.Length;
            var firstCommonChars = new bool[lengthFirstString];
            var secondCommonChars = new bool[lengthSecondString];

            // Compute common chars
            for (var firstCounter = 0; firstCounter < lengthFirstString; firstCounter++)
            {
                for (
                    var secondCounter = Math.Max(0, firstCounter - separationDistance);
                    secondCounter <= Math.Min(firstCounter + separationDistance, lengthSecondString - 1);
                    secondCounter++)
                {
                    // Each character of the second word pairs at most once. It pairs with the
                    // first unused equal character in the window, scanning left to right.
                    if (!secondCommonChars[secondCounter] && firstWord[firstCounter] == secondWord[secondCounter])
                    {
                        firstCommonChars[firstCounter] = true;
                        secondCommonChars[secondCounter] = true;
                        numberOfCommonChars++;
                        break;
                    }
                }
            }

            if (numberOfCommonChars == 0)
                return (0, 0);

            // Compute transpositions
            int secondTransCounter = 0;
            // Paired characters are read in order from both words, and each position where they
            // differ counts once. The total is halved at the end, so one swapped pair counts as
            // one transposition.
            for (var firstTransCounter = 0; firstTransCounter < lengthFirstString; firstTransCounter++)
            {
                if (!firstCommonChars[firstTransCounter])
                {
                    continue;
                }
                while (!secondCommonChars[secondTransCounter])
                {
                    secondTransCounter++;
                }
                if (firstWord[firstTransCounter] != secondWord[secondTransCounter])
                {
                    numberOfTranspositions++;
                }
                secondTransCounter++;
            }

            // Only when the first word is longer, twice the surplus is added before halving, so
            // each extra character counts as one transposition. Swapping the arguments can
            // therefore change the score.
            if (firstWord.Length > secondWord.Length)
                numberOfTranspositions += 2 * (firstWord.Length - secondWord.Length);

            return (numberOfCommonChars, numberOfTranspositions / 2);
        }
    }
}
