/*
 * Implements the path contract by forwarding most entries to the user and machine configuration. A
 * few entries are computed from the application base directory, and fixed file names are returned
 * for helper executables and a script. Every getter is evaluated again on each access.
 */
using System;
using System.IO;
using UiPath.Studio.Contracts.Configuration;
using UiPath.Shared.Configuration;

namespace UiPath.Studio.Shared.Configuration
{
    public class PathConstants : IPathConstants
    {
        public string FavoriteActivitiesXml => UserConfiguration.FavoriteActivitiesXml;
        public string RecentActivitiesXml => UserConfiguration.RecentActivitiesXml;
        public string LogsFolder => UserConfiguration.LogsFolder;
        public string ProductFolder => UserConfiguration.ProductFolder;
        public string SettingsFilePath => UserConfiguration.SettingsFilePath;
        public string UsageHistoryFilePath => UserConfiguration.UsageHistoryFilePath;
        public string CacheFolder => UserConfiguration.CacheFolder;
        public string DefaultProjectFolder => UserConfiguration.DefaultProjectFolder;
        public string ProjectTemplatesFolder =>  MachineConfiguration.ProjectTemplatesFolder;
        /// <summary>
        /// Example: with base directory B, this yields B combined with "UiPath", the value of
        /// NativeLibrariesFolderName.
        /// </summary>
        public string NativeLibrariesFolder => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, NativeLibrariesFolderName);

        public string SetupExtensionsExecutable => "SetupExtensions.exe";
        public string OfficeAddinSetupScript => "OfficeAddInSetup.ps1";

        /// <summary>
        /// Placeholder {0} is the Studio path, wrapped in quotes so that paths containing spaces
        /// stay one argument. {1} takes the RepairOnly value and {2} the Remove value.
        /// </summary>
        public string OfficeAddinSetupArgsFormat => @"-StudioPath ""{0}"" -RepairOnly {1} -Remove {2}";
        public string UiExplorerLauncherExecutable => "UiPath.Explorer.Launcher.exe";
        public string CommandLineExecutable => "UiPath.Studio.CommandLine.exe";

        public string LocalPackagesFolder => MachineConfiguration.DeployedPackages;

        public string ExecutingFolder => MachineConfiguration.ExecutingFolder;

        /// <summary>
        /// User-level templates live in a ProjectTemplates folder under the product folder,
        /// separate from the machine-wide ProjectTemplatesFolder.
        /// </summary>
        public string CustomProjectTemplatesFolder => Path.Combine(UserConfiguration.ProductFolder, TemplateDirectory);

        public string ProfilesFolder => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Profiles");
        private const string TemplateDirectory = "ProjectTemplates";
        public string NativeLibrariesFolderName => "UiPath";
    }
}
