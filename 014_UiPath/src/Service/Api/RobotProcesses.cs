/*
 * Stops the per-user robot. Matching processes are killed by name first, and then the named stop
 * events are signaled so the user host can shut itself down.
 */
using System;
using System.Diagnostics;
using System.Threading;

using UiPath.Robot.Api.Shared;
using UiPath.Shared.EnumerableExtensions;

namespace UiPath.Service.Api
{
    public static class RobotProcesses
    {
        private const string UserServiceStopKey = "UserRobotServiceStop";
        private const string RobotJsUserServiceStopKey = "RobotJsUserServiceStop";

        public static EventWaitHandle GetUserServiceStopEvent() => NamedEventsHelper.GetUserEvent(UserServiceStopKey);
        public static EventWaitHandle GetRobotJsUserServiceStopEvent() => NamedEventsHelper.GetUserEvent(RobotJsUserServiceStopKey);

        public static void StopUserModeRobot()
        {
            // Each process handle is disposed after Kill, whether or not Kill succeeds.
            Process.GetProcessesByName("UiPath.Assistant").ForEach(p => { using (p) p.Kill(); });
            Process.GetProcessesByName("UiPath.ChildSession.Service").ForEach(p => { using (p) p.Kill(); });

            void SetUserServiceStopEvent() => NamedEventsHelper.SetUserEvent(UserServiceStopKey);

            // Opens an event named by the stop key plus the current Windows user name, without
            // GetUserNamedObject. If no such event exists, it does nothing.
            void SetUserServiceStopEventFor21_4Upgrade()
            {
                var stopEventName = $"UserRobotServiceStop_" + Environment.UserName;
                if (!EventWaitHandle.TryOpenExisting(stopEventName, out var anEvent))
                    return;

                using (anEvent)
                {
                    anEvent.Set();
                }
            }

            SetUserServiceStopEvent();
            SetUserServiceStopEventFor21_4Upgrade();
        }
    }
}
