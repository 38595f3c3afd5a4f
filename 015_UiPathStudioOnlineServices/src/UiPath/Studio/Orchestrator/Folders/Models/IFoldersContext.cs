namespace UiPath.Studio.Orchestrator.Folders.Models
{
    /// <summary>The folders of the orchestration server a user works in, handed to IOrchestratorConfigService implementations.</summary>
    public interface IFoldersContext
    {
    }
}
