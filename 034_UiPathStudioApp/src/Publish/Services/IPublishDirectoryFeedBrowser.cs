/*
 * Returns a feed string from a feed URL and the last used directory.
 */
namespace UiPath.Studio.App.Publish.Services;

public interface IPublishDirectoryFeedBrowser
{
    string GetFeed(string feedUrl, string lastDirectory);
}
