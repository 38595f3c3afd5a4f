/*
 * Works out, once per process in the static constructor, whether the UiRobotSvc service exists and
 * the folder paths that follow from it. The settings path depends on that check, and the package
 * and template folders sit under the directory of this assembly. MachineConfigurationWrapper
 * exposes only the service flag through IMachineConfiguration, so callers can depend on the
 * interface instead of the static class.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceProcess;

namespace UiPath.Shared.Configuration
{
    public static class MachineConfiguration
    {
        public const int DefaultTimeout = 30000;

        public const string ProductFolderName = "UiPath";

        public static readonly string ExecutingFolder;
        /// <summary>
        /// Folder used for deployed packages
        /// </summary>
        public static readonly string DeployedPackages;

        public static readonly string ProjectTemplatesFolder;

        /// <summary>
        /// Path to the settings file, machine wide when the service is installed, per user otherwise
        /// </summary>
        public static readonly string RobotSettings;

        /// <summary>
        /// Specifies if the robot service is installed on the machine
        /// </summary>
        public static readonly bool IsServiceInstalled;

        static MachineConfiguration()
        {
            ExecutingFolder = Path.GetDirectoryName(typeof(MachineConfiguration).Assembly.Location);
            // This must run before RobotSettings is built, because the flag picks the base folder
            // for the settings file.
            IsServiceInstalled = RobotServiceExists();
            var specialFolder = Environment.GetFolderPath(
                IsServiceInstalled ? Environment.SpecialFolder.CommonApplicationData : Environment.SpecialFolder.LocalApplicationData);
            RobotSettings = Path.Combine(specialFolder, ProductFolderName, "UiPath.settings");
            DeployedPackages = Path.Combine(ExecutingFolder, "Packages");
            ProjectTemplatesFolder = Path.Combine(ExecutingFolder, "ProjectTemplates");
        }

        private static bool RobotServiceExists()
        {
            try
            {
                // The service name must match exactly, using ordinal and case-sensitive string
                // equality.
                return ServiceController.GetServices().Any(s => s.ServiceName == "UiRobotSvc");
            }
            catch (Exception e)
            {
                e.Trace();
            }

            // If listing services fails, the error is traced and the service is treated as absent,
            // so settings fall back to the per-user folder instead of the type failing to
            // initialise.
            return false;
        }
    }

    public class MachineConfigurationWrapper : IMachineConfiguration
    {
        public bool IsServiceInstalled => MachineConfiguration.IsServiceInstalled;
    }

    public interface IMachineConfiguration
    {
        bool IsServiceInstalled { get; }
    }
}
