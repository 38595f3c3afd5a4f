/*
 * Stops a remote agent asynchronously; it takes no arguments and returns no result.
 */
namespace UiPath.Studio.OnlineServices.Services;

public interface IRemoteAgentStopService
{
    Task StopAsync();
}
