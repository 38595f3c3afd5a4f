using UiPath.Studio.Contracts.Publish;

namespace UiPath.Studio.OnlineServices.Models;

public enum FeedPurpose
{
    Undefined,
    Processes,
    Libraries,
    PersonalWorkspace,
    FolderHierarchy
}

// contract between library service and its clients (Orchestrator APIs, Cloud Robot ...)
public interface IOrchestratorFolder
{
    // numeric id, null for personal/shared folders. Consider this an implementation detail for Orchestrator 
    long? Id { get; }

    // full path string of this folder. "My workspace" for personal folders, "Shared" for shared folder
    string Path { get; }

    // what are these feeds meant for
    FeedPurpose Purpose { get; }

    // nullable, null for personal folders. The receiver should check to see if it still has its host organization
    IOrchestratorFolder Parent { get; }

    FeedModel GetClosestFeed(IEnumerable<FeedModel> feeds);
}
