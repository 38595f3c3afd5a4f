/*
 * For an integer n, lists ranges of numbers whose decimal form starts with n's digits: n·10^k to
 * (n+1)·10^k − 1 for k = 0, 1, 2, and so on, until the minimum passes int.MaxValue. For n = 5 this
 * gives [5,5], [50,59], [500,599], and onward.
 */
namespace UiPath.Studio.RulesLibrary.Rules.Utils.VersionPatternMatchers;

internal static class RangePairBuilder
{
    public static List<RangePair> GetRanges(int identifierNoWildCard, bool incrementMax = false)
    {
        var ranges = new List<RangePair>();
        long currentMultiplier = 1;

        // Zero is handled apart because 0 times any multiplier stays 0, so the loop below would
        // never end.
        if (identifierNoWildCard == 0)
        {
            return new List<RangePair> { new RangePair { Min = 0, Max = 0 } };
        }

        while (TryGetWithinBounds(identifierNoWildCard, currentMultiplier, out var pair, incrementMax))
        {
            ranges.Add(pair);
            currentMultiplier *= 10;
        }

        return ranges;
    }

    private static bool TryGetWithinBounds(int identifierNoWildCard, long currentMultiplier, out RangePair? pair, bool increment)
    {
        pair = null;
        // Multiplying into a long lets values past int.MaxValue be detected instead of wrapping.
        var min = identifierNoWildCard * currentMultiplier;
        if (min > int.MaxValue)
        {
            return false;
        }

        var max = ((identifierNoWildCard + 1) * currentMultiplier) - 1;

        // With incrementMax each upper bound grows by one: n = 5 gives [5,6], [50,60], [500,600].
        if (increment)
        {
            max++;
        }

        // Only the last range can exceed the int limit, and it is clamped rather than dropped.
        if (max > int.MaxValue)
        {
            max = int.MaxValue;
        }

        pair = new RangePair
        {
            Min = (int)min,
            Max = (int)max
        };

        return true;
    }
}
