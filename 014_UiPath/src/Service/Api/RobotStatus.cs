/*
 * Robot connection states; ServiceUnavailable is zero, so it is the default.
 */
namespace UiPath.Service.Api
{
    public enum RobotStatus
    {
        ServiceUnavailable,
        Offline,
        Connecting,
        ConnectionFailed,
        LogInFailed,
        Connected
    }
}
