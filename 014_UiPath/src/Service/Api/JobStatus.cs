/*
 * Job states; Running is zero, so it is the default value.
 */
namespace UiPath.Service.Api;

public enum JobStatus
{
    Running,
    Stopping,
    Paused
}
