using System;
using System.IO;

namespace UiPath.Shared.Configuration
{
    /// <summary>
    /// The folders and files the tool keeps for the current user.
    /// </summary>
    public static class UserConfiguration
    {
        private const string ProductFolderName = "UiPath";

        public static string ProductFolder { get; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ProductFolderName);

        public static string ProductFolderForRoamingUser { get; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ProductFolderName);

        public static string MachineProductFolder { get; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ProductFolderName);

        public static string ProductPerUserInstallFolder { get; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Programs", ProductFolderName);

        public static string DefaultProjectFolder { get; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), ProductFolderName);

        public static string LogsFolder => Path.Combine(ProductFolder, "Logs");

        public static string CacheFolder => Path.Combine(ProductFolder, "Cache");

        public static string PluginsFolder => Path.Combine(ProductFolder, "Plugins");

        public static string SettingsFilePath => Path.Combine(ProductFolderForRoamingUser, "Studio.settings");

        public static string UsageHistoryFilePath => Path.Combine(ProductFolderForRoamingUser, "UsageHistory.json");

        public static string FavoriteActivitiesXml => Path.Combine(ProductFolderForRoamingUser, "FavoriteActivities.xml");

        public static string RecentActivitiesXml => Path.Combine(ProductFolderForRoamingUser, "RecentActivities.xml");

        /// <summary>
        /// The local feed of activity packages that come with the installation.
        /// </summary>
        public static string DeployedLocalActivityFeed => Path.Combine(AppContext.BaseDirectory, "Packages");
    }
}
