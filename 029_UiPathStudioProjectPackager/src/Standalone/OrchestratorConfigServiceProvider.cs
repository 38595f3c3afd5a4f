/*
 * A minimal Orchestrator config for standalone use, where only FeedModel carries data.
 */
using UiPath.Studio.Contracts.Publish;
using UiPath.Studio.OnlineServices.Models;
using UiPath.Studio.Orchestrator.Common.Services;
using UiPath.Studio.Orchestrator.Folders.Models;

namespace UiPath.Studio.ProjectPackager.Standalone;

public class OrchestratorConfigServiceProvider : IOrchestratorConfigService
{
    public FeedModel FeedModel { get; set; }

    public void Update(IFoldersContext foldersContext)
    {
    }

    /// <summary>
    /// Always null, whatever connection is passed.
    /// </summary>
    public long? GetCurrentFolderId(IOnlineServicesConnectionSettings connection)
    {
        return default;
    }

    public IOrchestratorFolder GetCurrentOrchestratorFolder()
    {
        // The folder's Id comes from FeedModel, and is null when FeedModel is unset.
        return new OrchestratorFolder{Id = FeedModel?.FolderId};
    }
}
