/*
 * Deployment facts computed once at type initialization: instance names, install folders, whether
 * the machine-wide service is in use, and the OS platform. Other classes use the instance names to
 * check whether a host runs, through SingleAppInstance, and IsServiceMode to choose between
 * machine and per-user pipes.
 */
using System.Runtime.InteropServices;

using UiPath.Robot.Api.Shared;
using UiPath.Shared;


namespace UiPath.Service.Api
{
    public static class RobotDeployment
    {
        public const string AssistantProcessName = "UiPath.Assistant";
        public const string ChildSessionServiceProcessName = "UiPath.ChildSession.Service";

        public static readonly string RobotServiceHostInstanceName = GetInstanceName("UiPathServiceMachineHost");
        public static readonly string RobotUserHostInstanceName = GetInstanceNameForUser("UiPathServiceUserHost");
        public static readonly string RobotJsUserHostInstanceName = GetInstanceNameForUser("UiPathRobotJsUserHost");

        public static string AssistantExecutableName { get; } = "UiPath.Assistant.exe";
        public static string AssistantFolder { get; } = Deployment.GetInstallationPath("UiPathAssistant");

        /// <summary>
        /// True only outside the alternate named-object scope and when the service is installed;
        /// otherwise callers fall back to per-user hosts and pipes.
        /// </summary>
        public static bool IsServiceMode { get; } = !NamedObjectsUtils.IsAlternateScope && Deployment.ServiceExists("UiRobotSvc");
        public static PlatformType Platform { get; } = GetPlatformType();
        public static string ChildSessionServiceInstanceName(string scope) => GetInstanceNameForUser($"UiPathChildSessionService_{scope}");

        /// <summary>
        /// The "Global\\" prefix places the name in the system-wide kernel namespace, so it is
        /// visible across sessions.
        /// </summary>
        public static string GetInstanceName(string key) => "Global\\" + key;

        /// <summary>
        /// Applies GetUserNamedObject to the key before adding the global prefix, so the resulting
        /// name belongs to the calling user.
        /// </summary>
        public static string GetInstanceNameForUser(string key) => GetInstanceName(key.GetUserNamedObject());

        public static bool IsInstanceRunning(string instanceName) => SingleAppInstance.IsAcquired(instanceName);

        /// <summary>
        /// Checked in order Windows, Linux, OSX; any other runtime yields PlatformType.Unknown.
        /// </summary>
        private static PlatformType GetPlatformType()
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                return PlatformType.Windows;
            }

            if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                return PlatformType.Linux;
            }

            if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                return PlatformType.OSX;
            }
            
            return PlatformType.Unknown;
        }
    }
}
