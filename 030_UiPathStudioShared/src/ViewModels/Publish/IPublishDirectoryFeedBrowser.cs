/*
 * Turns a feed URL string into a feed string through GetFeed.
 */
namespace UiPath.Studio.Shared.ViewModels.Publish
{
    public interface IPublishDirectoryFeedBrowser
    {
        string GetFeed(string feedUrl);
    }
}
