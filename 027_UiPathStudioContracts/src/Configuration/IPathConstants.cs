/*
 * Exposes, as read-only strings, the file paths, folders, executable locations, bare names and
 * argument format strings the application uses; every member is a getter, so each implementation
 * decides how each value is produced.
 */
namespace UiPath.Studio.Contracts.Configuration
{
    public interface IPathConstants
    {
        string FavoriteActivitiesXml { get; }

        string RecentActivitiesXml { get; }

        string LogsFolder { get; }

        string ProductFolder { get; }

        string ProductPerUserInstallFolder { get; }

        string PluginsFolder { get; }

        string PluginsNugetCacheFolder { get; }

        string ProductFolderForRoamingUser { get; }

        string MachineProductFolder { get; }

        string SettingsFilePath { get; }

        string UsageHistoryFilePath { get; }

        string CacheFolder { get; }

        string DefaultProjectFolder { get; }

        string DefaultTemplatePublishFolder { get; }

        string TutorialFolder { get; }

        string ProjectTemplatesFolder { get; }

        string CustomProjectTemplatesFolder { get; }

        string NativeLibrariesFolder { get; }

        string SetupExtensionsExecutable { get; }

        string OfficeExtensionsExecutable { get; }

        string OfficeAddinSetupScript { get; }

        /// <summary>
        /// This member and the repair member below are argument format strings, kept apart from the
        /// OfficeAddinSetupScript path.
        /// </summary>
        string OfficeAddinSetupArgsFormat { get; }

        string OfficeAddinRepairArgsFormat { get; }

        string UiExplorerLauncherExecutable { get; }

        string CommandLineExecutable { get; }

        string LocalPackagesFolder { get; }

        string LocalTemplatePackagesFolder { get; }

        string ExecutingFolder { get; }

        string LegacyStudioExecutableName { get; }
        /// <summary>
        /// The legacy executable name and its folder are separate strings, so building a full path
        /// needs both.
        /// </summary>
        string LegacyStudioFolder { get; }

        string ProfilesFolder { get; }

        /// <summary>
        /// A bare folder name, kept as its own property next to the NativeLibrariesFolder path.
        /// </summary>
        string NativeLibrariesFolderName { get; }

        string AssistantExecutableName { get; }

        string AssistantFolder { get; }

        string SourceControlSettingsFolder { get; }

        string FeaturesStorageFolder { get; }
    }
}
