using System;
using System.IO;
using TelemetryClient.Contracts;
using UiPath.DriverExtensions.Services;

namespace UiPath.DriverExtensions
{
    /// <summary>
    /// When building a driver extensions service, this parameter provides the way to
    /// configure its behaviour.
    /// </summary>
    public class DriverExtensionsServiceConfig
    {
        /// <summary>
        /// Whether the UiPath Common Directory needs to be deployed.
        /// </summary>
        public bool EnableUiPathCommonDeployment { get; set; }
        public string UiPathCommonDirectory { get; set; } = "";
        public string ExtensionControlPortableDirectory { get; set; } = "";
        public string InstallerName { get; set; } = "";

        /// <summary>
        /// Whether the launcher is expected to avoid some actions (like leaving the console open after an install)
        /// </summary>
        public bool IsSilent { get; set; }

        /// <summary>
        /// The display language
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// Used per command that might alter the extensions state
        /// </summary>
        public bool EnableCompletionMessages { get; set; }

        /// <summary>
        /// Driver extensions might require user interaction. This callback can
        /// be used to show messages to the user and react accordingly
        /// </summary>
        public Func<DriverExtensionsMessage, string> ShowMessageFunc { get; set; }

        /// <summary>
        /// Logger of the calling program
        /// </summary>
        public Action<string> LogFunc { get; set; }

        /// <summary>
        /// Telemetry client of the calling program
        /// </summary>
        public ITelemetryClient TelemetryClient { get; set; }

        /// <summary>
        /// Each of these getters builds a new wrapper on every read; the logger and the user
        /// interface can be null when their callback is unset.
        /// </summary>
        internal IDriverExtensionsConstants DriverExtensionsConstants { get { return new DriverExtensionsConstantsForConfig(this); } }
        internal IDriverExtensionsUserInterface UserInterface { get { return DriverExtensionsUserInterfaceForConfig.Create(this); } }

        internal IDriverExtensionsLogger Logger { get { return DriverExtensionsLoggerForConfig.Create(this); } }

        /// <summary>
        /// Only the directory for the current platform is checked:
        /// ExtensionControlPortableDirectory on macOS, UiPathCommonDirectory elsewhere. An empty
        /// InstallerName also fails.
        /// </summary>
        internal bool IsValid()
        {
            var isOsx = new SystemInfoService().IsOSX;
            var directory = isOsx ? ExtensionControlPortableDirectory : UiPathCommonDirectory;
            var label = isOsx ? nameof(ExtensionControlPortableDirectory) : nameof(UiPathCommonDirectory);
            if (!Directory.Exists(directory))
            {
                // This goes to the shared log because the caller's logger may not exist yet.
                UiPath.Driver.Logging.Shared.Log.Warning(label + " does not exist: " + directory);
                return false;
            }
            if (string.IsNullOrEmpty(InstallerName))
            {
                UiPath.Driver.Logging.Shared.Log.Warning("InstallerName is invalid: " + InstallerName);
                return false;
            }

            return true;
        }
    }
}
