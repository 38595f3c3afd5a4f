/*
 * Picks the settings proxy target from IsServiceMode: the machine robot pipe, which requires the
 * host running or throws ServiceNotFoundException, or else the user pipe, which starts the user
 * host if needed.
 */
using UiPath.Ipc;
using UiPath.Robot.Api.Shared;

namespace UiPath.Service.Api;

public static class SettingsProxyFactory
{
    public static ISettingsOperations Create()
    {
        if (!RobotDeployment.IsServiceMode)
            return CreateUserProxy();

        return CreateServiceProxy();
    }

    private static ISettingsOperations CreateServiceProxy() =>
        Communication.RobotServicesPipe()
        .CreateProxyModern<ISettingsOperations>(null, null, Communication.RobotServiceHostMustBeRunning);

    /// <summary>
    /// Public so callers can reach the user host directly, even in service mode.
    /// </summary>
    public static ISettingsOperations CreateUserProxy() =>
        Communication.UserServicesPipe()
        .CreateProxyModern<ISettingsOperations>(null, null, Communication.OnConnectingToUserService);
}
