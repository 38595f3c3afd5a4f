/*
 * Walks from this folder up its parent chain and returns the first feed whose FolderId matches a
 * folder's Id, or null if none does.
 */
using UiPath.Studio.Contracts.Publish;

namespace UiPath.Studio.OnlineServices.Models;

public sealed class OrchestratorFolder : IOrchestratorFolder
{
    public long? Id { get; set; }
    public string Path { get; set; }
    public FeedPurpose Purpose { get; set; }
    public IOrchestratorFolder Parent { get; set; }

    public FeedModel? GetClosestFeed(IEnumerable<FeedModel> feeds)
    {
        IOrchestratorFolder currentFolder = this;
        // Stops at a null parent or a folder without an Id, so ancestors above an id-less folder
        // are never checked.
        while (currentFolder?.Id != null)
        {
            var closestFeed = feeds.FirstOrDefault(o => o.FolderId == currentFolder.Id);
            if (closestFeed != null)
            {
                return closestFeed;
            }
            currentFolder = currentFolder.Parent;
        }

        return null;
    }
}
