using UiPath.Models;

namespace UiPath.Service.Api;

/// <remarks>
/// These methods are primarily expected to be called by Studio (when attached),
/// but they can also be called by the Agent.
/// </remarks>
public interface IStudioAgentOperations
{
    Task<RunJobResult> RunJob(RunJobArgs args);

    Task StopJob(Guid jobId);

    Task RemovePersistenceFile(Guid persistenceId);

    /// <summary>
    /// It will get the feeds from the Studio User Profile "Manage Packages" using the Proxy settings from Studio User Profile.
    /// </summary>
    Task<IReadOnlyCollection<NuGetFeed>> GetFeeds(StudioAgentMessage args);

    /// <exception cref="IpcException">Can throw an exception if invalid url name is provided.</exception>
    Task<string> GetResourceUrl(GetResourceUrlStudioArgs args, CancellationToken ct = default);

    /// <exception cref="IpcException">Can throw an exception on Orchestrator communication error.</exception>
    Task<string> GetAccessToken(GetAccessTokenStudioArgs args, CancellationToken ct = default);

    /// <summary>
    /// Returns the info required to establish a SignalR connection. The Robot negotiates and generates the SignalR token which needs to be included in the request header.
    /// </summary>
    /// <exception cref="IpcException">Can throw an exception on Orchestrator communication error.</exception>
    Task<SignalRConnectionSettings> GetSignalRConnectionSettings(StudioAgentMessage args, CancellationToken ct = default);

    /// <exception cref="IpcException">Can throw an exception on Orchestrator communication error.</exception>
    Task<RobotInfo> GetRobotInfoCore(StudioAgentMessage message, CancellationToken ct = default);
}
