/*
 * Feed helpers. Two feeds match when both name and source are equal. ToOrderNumber ranks a feed by
 * the first true flag, checked in this order: machine-wide 0, governed 1, temporary 2, otherwise
 * 3.
 */
namespace UiPath.Studio.App.PackageExplorer;

public static class FeedExtensions
{
    public static bool IsMatching(this IFeedBase thisFeed, IFeedBase feed) => feed.Name == thisFeed.Name && feed.Source == thisFeed.Source;

    public static int ToOrderNumber(this IFeed feed)
    {
        if (feed.IsMachineWide)
        {
            return 0;
        }

        if (feed.IsGoverned)
        {
            return 1;
        }

        if (feed.IsTemporary)
        {
            return 2;
        }

        return 3;
    }
}
