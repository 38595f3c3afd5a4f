/*
 * Supplies Studio's file and folder locations and fixed executable and script names. Values come
 * from three sources: per-user locations read straight from UserConfiguration, paths combined
 * under AppContext.BaseDirectory (the application's install folder), and literal names or format
 * strings. Some members build on other members: TutorialFolder and DefaultTemplatePublishFolder
 * sit under the default project folder, PluginsNugetCacheFolder under PluginsFolder, and the
 * source control and features folders under the roaming product folder. No state is stored; each
 * getter recomputes its value on every read. OfficeAddinSetupArgsFormat expects five string.Format
 * arguments ({0} to {4}) and OfficeAddinRepairArgsFormat expects one.
 */
#nullable disable
using System;
using System.IO;
using UiPath.Service.Api;
using UiPath.Shared.Configuration;
using UiPath.Studio.Contracts.Configuration;

namespace UiPath.Studio.App.Configuration
{
    /// <summary>
    /// Defines Studio Constants.
    /// </summary>
    public sealed class PathConstants : IPathConstants
    {
        /// <summary>
        /// Shared by ProjectTemplatesFolder and CustomProjectTemplatesFolder, so built-in templates
        /// (BaseDirectory\ProjectTemplates) and user templates (ProductFolder\ProjectTemplates) use
        /// the same subfolder name.
        /// </summary>
        private const string TemplateDirectory = "ProjectTemplates";

        /// <inheritdoc/>
        public string FavoriteActivitiesXml => UserConfiguration.FavoriteActivitiesXml;

        /// <inheritdoc/>
        public string RecentActivitiesXml => UserConfiguration.RecentActivitiesXml;

        /// <inheritdoc/>
        public string LogsFolder => UserConfiguration.LogsFolder;

        /// <inheritdoc/>
        public string ProductFolder => UserConfiguration.ProductFolder;

        /// <inheritdoc/>
        public string ProductFolderForRoamingUser => UserConfiguration.ProductFolderForRoamingUser;

        /// <inheritdoc/>
        public string MachineProductFolder => UserConfiguration.MachineProductFolder;

        /// <inheritdoc/>
        public string SettingsFilePath => UserConfiguration.SettingsFilePath;

        /// <inheritdoc/>
        public string UsageHistoryFilePath => UserConfiguration.UsageHistoryFilePath;

        /// <inheritdoc/>
        public string CacheFolder => UserConfiguration.CacheFolder;

        /// <inheritdoc/>
        public string DefaultProjectFolder => UserConfiguration.DefaultProjectFolder;

        /// <inheritdoc/>
        public string DefaultTemplatePublishFolder => Path.Combine(UserConfiguration.DefaultProjectFolder, ".templates");

        /// <inheritdoc/>
        public string ProjectTemplatesFolder => Path.Combine(AppContext.BaseDirectory, TemplateDirectory);

        /// <inheritdoc/>
        public string NativeLibrariesFolder => Path.Combine(AppContext.BaseDirectory, NativeLibrariesFolderName);

        /// <inheritdoc/>
        public string SetupExtensionsExecutable => "SetupExtensions.exe";

        /// <inheritdoc/>
        public string OfficeExtensionsExecutable => "UiPath.MicrosoftOffice.Tools.exe";

        /// <inheritdoc/>
        public string OfficeAddinSetupScript => "OfficeAddInSetup.ps1";

        /// <inheritdoc/>
        public string OfficeAddinSetupArgsFormat => "-ExcelAddin -StudioPath \"{0}\" -RepairOnly {1} -Remove {2} -CheckIfInstalledOnly {3} -Language {4}";

        /// <inheritdoc/>
        public string OfficeAddinRepairArgsFormat => "-RepairOfficeInterop -Language {0}";

        /// <inheritdoc/>
        public string UiExplorerLauncherExecutable => "UiPath.Explorer.Launcher.exe";

        /// <inheritdoc/>
        public string CommandLineExecutable => "UiPath.Studio.CommandLine.exe";

        /// <inheritdoc/>
        public string LocalPackagesFolder => UserConfiguration.DeployedLocalActivityFeed;

        /// <inheritdoc/>
        public string LocalTemplatePackagesFolder => Path.Combine(AppContext.BaseDirectory, "TemplatePackages");

        /// <inheritdoc/>
        public string ExecutingFolder => AppContext.BaseDirectory;

        /// <inheritdoc/>
        public string LegacyStudioExecutableName => "UiPath.Studio.exe";

        /// <inheritdoc/>
        public string LegacyStudioFolder => Path.Combine(AppContext.BaseDirectory, "Legacy");

        /// <inheritdoc/>
        public string CustomProjectTemplatesFolder => Path.Combine(UserConfiguration.ProductFolder, TemplateDirectory);

        /// <inheritdoc/>
        public string ProfilesFolder => Path.Combine(AppContext.BaseDirectory, "Profiles");

        /// <inheritdoc/>
        public string NativeLibrariesFolderName => "UiPath";

        /// <inheritdoc/>
        public string AssistantExecutableName => RobotDeployment.AssistantExecutableName;

        /// <inheritdoc/>
        public string AssistantFolder => RobotDeployment.AssistantFolder;

        /// <inheritdoc/>
        public string PluginsFolder => UserConfiguration.PluginsFolder;

        /// <inheritdoc/>
        public string PluginsNugetCacheFolder => Path.Combine(PluginsFolder, "Nuget");

        /// <inheritdoc/>
        public string TutorialFolder => Path.Combine(DefaultProjectFolder, ".tutorial");

        /// <inheritdoc/>
        public string ProductPerUserInstallFolder => UserConfiguration.ProductPerUserInstallFolder;

        /// <inheritdoc/>
        public string SourceControlSettingsFolder => Path.Combine(ProductFolderForRoamingUser, "SourceControl");

        /// <inheritdoc/>
        public string FeaturesStorageFolder => Path.Combine(UserConfiguration.ProductFolderForRoamingUser, "Features");
    }
}
