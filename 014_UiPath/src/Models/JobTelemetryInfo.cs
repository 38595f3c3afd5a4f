using System;
using System.Collections.Generic;

namespace UiPath.Models
{
    public sealed record JobTelemetryInfo
    {
        public string TraceState { get; set; }

        public string TraceParent { get; set; }

        /// <summary>
        /// Used by Telemetry pipeline processes to calculate telemtry related timings
        /// </summary>
        public TelemetryIdentity TelemetryIdentity { get; set; }

        public DateTimeOffset ExecutorStartingTimestamp { get; set; }

        /// <summary>
        /// Custom telemetry properties for this job.
        /// This will be staring a Key-Value pair, with a specific prefix for each key.
        /// Prefixes are string [constants], and should aim at describing the specificy of each key-value data entry.
        /// For now, just UiState and UiTree are supported for analytics.
        ///
        /// UiTree will contains statistics about the UITree elements retrieved/used for the Job run - those metrics are explicitely
        /// correlated to a specific  activity instance
        ///
        /// UiState contains global statistics about the UI activities perforemed for the given job/process
        /// </summary>
        public Dictionary<string, string> TelemetryProperties { get; set; }

        public void UpdateExecutorStartingTimestamp()
        {
            ExecutorStartingTimestamp = DateTimeOffset.UtcNow;
        }
    }
}
