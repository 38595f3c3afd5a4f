namespace UiPath.Studio.OnlineServices.Services;

public interface ICloudOperationsService
{
    /// <summary>
    /// Returns true if we're successfully connected to Orchestrator, and we left our connection opened
    /// </summary>
    Task<bool> IsCloudConnected();
}
