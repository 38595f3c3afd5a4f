/*
 * Telemetry event for one SetupExtensions command that records the command, language, silent flag,
 * success and this assembly's version, each marked as a telemetry property.
 */
using System.Reflection;
using TelemetryClient.Contracts.Attributes;
using TelemetryClient.Contracts.Model;

namespace UiPath.DriverExtensions.Telemetry
{
    public class SetupExtensionsCommandEvent : TelemetryEvent
    {
        private static readonly string SetupExtensionsEventName = "SetupExtensionsCommand";
        private static readonly string SetupExtensionsContainer = "StudioTelemetryContainer";
        /// <summary>
        /// Computed once per process from the executing assembly's four-part version, or empty if
        /// the assembly has no version.
        /// </summary>
        private static readonly string Version = Assembly.GetExecutingAssembly().GetName().Version?.ToString(4) ?? string.Empty;

        [TelemetryProperty]
        public string Command { get; set; }

        [TelemetryProperty]
        public string Language { get; set; }

        [TelemetryProperty]
        public bool Silent { get; set; }

        [TelemetryProperty]
        public bool Succeeded { get; set; }

        [TelemetryProperty]
        public string UiPathCommonVersion => Version;

        /// <summary>
        /// The event name and container are fixed, so every instance reports under the same name.
        /// </summary>
        public SetupExtensionsCommandEvent(string command, string language, bool isSilent, bool hasSucceeded) : base(SetupExtensionsEventName, SetupExtensionsContainer)
        {
            Command = command;
            Language = language;
            Silent = isSilent;
            Succeeded = hasSucceeded;
        }
    }
}
