/*
 * Checks once, when the class is first used, whether the robot Windows service exists, and uses
 * that result to choose between one shared endpoint name and a per-user endpoint name.
 */
namespace UiPath.Robot.Api.Shared
{
    using System;
    using System.Linq;
    using System.ServiceProcess;
    using UiPath.Shared;

    internal static class MachineConfiguration
    {
        public static readonly bool IsServiceInstalled;

        static MachineConfiguration()
        {
            IsServiceInstalled = RobotServiceExists();
        }

        public static string GetServiceEndpointName(string baseName) =>
            baseName + (IsServiceInstalled ? string.Empty : ('_' + EnvironmentUtils.CurrentUserName.Replace('\\', '@')));

        private static bool RobotServiceExists()
        {
            try
            {
                return ServiceController.GetServices().Any(s => s.ServiceName is "UiRobotSvc");
            }
            catch(Exception ex)
            {
                // If listing services fails, the service counts as missing, so callers get
                // per-user endpoint names.
                ex.Trace();
                return false;
            }
        }
    }
}
