/*
 * Coordinates the robot service, the user-mode service and the agent across processes through an
 * instance check and per-user events. Each paired Get and Set method works on one fixed key
 * through IpcUtils, so a waiter and a signaller in different processes meet on the same name.
 * StopUserModeRobot combines these events with process termination to shut down the user-mode
 * robot in a fixed order.
 */
using System.Diagnostics;
using System.Threading;
using UiPath.Shared;
using UiPath.Shared.Configuration;
using UiPath.Shared.EnumerableExtensions;

namespace UiPath.Models
{
    public static class ServiceSynchronization
    {
        #region Public Fields
        public const string ServiceInstanceKey = "RobotServiceInstance";
        #endregion

        #region Private Fields
        private const string UserServiceInitializedKey = "UserServiceInitialized";
        private const string UserServiceStopKey = "UserRobotServiceStop";
        private const string AgentStopKey = "RobotAgentStop";
        #endregion

        #region Public Methods
        /// <summary>
        /// Checks if the service has been started (either the singleton service or the user service).
        /// </summary>
        public static bool IsServiceStarted() =>
            IpcUtils.IsInstanceStarted(ServiceInstanceKey,
                MachineConfiguration.IsServiceInstalled); // if service is not installed - we only have user service running.

        public static EventWaitHandle GetUserServiceInitializedEvent() => IpcUtils.GetUserEvent(UserServiceInitializedKey);
        public static void SetUserServiceInitializedEvent() => IpcUtils.SetUserEvent(UserServiceInitializedKey);

        public static EventWaitHandle GetUserServiceStopEvent() => IpcUtils.GetUserEvent(UserServiceStopKey);
        public static void SetUserServiceStopEvent() => IpcUtils.SetUserEvent(UserServiceStopKey);

        public static EventWaitHandle GetAgentStopEvent() => IpcUtils.GetUserEvent(AgentStopKey);
        public static void SetAgentStopEvent() => IpcUtils.SetUserEvent(AgentStopKey);

        /// <summary>
        /// Sets the agent stop event first, then kills every running AgentDesktop process, and only
        /// then sets the user service stop event.
        /// </summary>
        public static void StopUserModeRobot()
        {
            ServiceSynchronization.SetAgentStopEvent();
            Process.GetProcessesByName("AgentDesktop").ForEach(p => p.Kill());
            ServiceSynchronization.SetUserServiceStopEvent();
        }
        #endregion
    }
}
