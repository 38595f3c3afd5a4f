/*
 * Telemetry payload for a publish operation. Each property marked with TelemetryProperty is
 * reported, and every value is a string except Bindings, which is a bool. The two properties
 * marked Sensitive hold the Orchestrator address and the folder name.
 */
using TelemetryClient.Contracts.Attributes;

namespace UiPath.Studio.ProjectPackager.Analytics
{
    [Serializable]
    public sealed class PublishProjectProperties
    {
        [TelemetryProperty]
        public string ProjectType { get; set; }

        [TelemetryProperty]
        public string ProcessRequiresInteraction { get; set; }

        [TelemetryProperty]
        public string SupportsPersistence { get; set; }

        [TelemetryProperty]
        public string PublishLocation { get; set; }

        [TelemetryProperty]
        public string Signed { get; set; }

        [TelemetryProperty]
        public string UsesTimestamper { get; set; }

        [TelemetryProperty]
        public string HasReleaseNotes { get; set; }

        [TelemetryProperty]
        public string IsPrerelease { get; set; }

        [TelemetryProperty]
        public string TargetFramework { get; set; }

        [TelemetryProperty]
        public bool Bindings { get; set; }

        /// <summary>
        /// Sensitive = true sets this property apart from the plain ones; FolderName carries the
        /// same flag.
        /// </summary>
        [TelemetryProperty(Sensitive = true)]
        public string OrchestratorUrl { get; set; }

        [TelemetryProperty(Sensitive = true)]
        public string FolderName { get; set; }
    }
}
