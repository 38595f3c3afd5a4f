/*
 * Telemetry operation that AnalyzerResultsPacker fills with the tracking flag, the count of
 * collected metadata entries and the reduced application entries.
 */
using System.Collections.Generic;
using TelemetryClient.Contracts.Attributes;
using UiPath.Studio.Analytics.Operations;
using UiPath.Studio.Contracts.Metadata;

namespace UiPath.Studio.Workflow.Shared.WorkflowAnalyzer
{
    public class ApplicationTrackingOperation : StudioTelemetryOperation
    {
        /// <summary>
        /// A null name falls back to the class name, so omitting it matches what
        /// AnalyzerResultsPacker passes.
        /// </summary>
        public ApplicationTrackingOperation(string name = null) : base(name ?? nameof(ApplicationTrackingOperation))
        {
        }

        [TelemetryProperty]
        public bool IsTrackingEnabled { get; set; }

        [TelemetryProperty]
        public int ApplicationCount { get; set; }

        [TelemetryProperty]
        public IReadOnlyCollection<IMetadataEntry> UsedApplications { get; set; }
    }
}
