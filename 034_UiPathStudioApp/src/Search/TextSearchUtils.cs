/*
 * Picks the one line of multi-line text that best matches a search string. It marks with ellipses
 * whether lines come before or after that line. Lines are scored with FuzzySearch.IsFuzzyEqual,
 * and the first line is the fallback when no line qualifies.
 */
using System.IO;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.App.Search;

public static class TextSearchUtils
{
    private const double defaultMaxValue = 0.89;
    private const double defaultMinValue = 0.8;

    public static string GetMatchLineWithEllipsis(string searchString, string targetText, SearchOptions options)
    {
        // Text without a newline is returned whole, without ellipses.
        if (targetText.IndexOf('\n') < 0)
        {
            return targetText;
        }

        var lineCounter = 0;
        var matchIndex = 0;
        var matchScore = 0.0;
        string? matchLineResult = null;

        using (var reader = new StringReader(targetText))
        {
            do
            {
                var currentLine = reader.ReadLine();

                if (currentLine == null)
                {
                    break;
                }

                if (lineCounter == 0)
                {
                    matchLineResult = currentLine;
                }

                // Once a line scores exactly 1.0, later lines are not scored. The loop then reads
                // one line past the match, so GetMatchLine can tell whether text follows, and
                // stops. Without a perfect match it reads to the end.
                if (matchScore < 1.0 && FuzzySearch.IsFuzzyEqual(currentLine, searchString, out var score, options, defaultMaxValue, defaultMinValue))
                {
                    if (matchScore < score)
                    {
                        matchLineResult = currentLine;
                        matchIndex = lineCounter;
                        matchScore = score;
                    }
                }

                lineCounter++;
            }
            while (lineCounter <= matchIndex + 1 || matchScore != 1.0);

            matchLineResult = GetMatchLine(lineCounter, matchIndex, matchLineResult);

            return matchLineResult;
        }
    }

    private static string GetMatchLine(int lineCounter, int matchIndex, string? matchLine)
    {
        // Example: for "a\nb\nc" with b a perfect match, lineCounter is 3 and matchIndex 1, giving
        // "…b…". With no match, the first line comes back as "a…".
        if (matchIndex == 0 && lineCounter > 1)
        {
            matchLine += "…";
        }
        else if (matchIndex > 0 && matchIndex < lineCounter - 1)
        {
            matchLine = $"…{matchLine}…";
        }
        else if (matchIndex == lineCounter - 1)
        {
            matchLine = $"…{matchLine}";
        }

        return matchLine;
    }
}
