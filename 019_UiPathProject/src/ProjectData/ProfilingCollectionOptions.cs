namespace UiPath.Project.ProjectData
{
    public record ProfilingCollectionOptions
    {
        /// <summary>
        /// If <see langword="true"/>, profile data collection is enabled. If <see langword="false"/>, no data is collected.
        /// </summary>
        public bool CollectProfilingData { get; set; }

        /// <summary>
        /// If <see langword="true"/>, profile data is uploaded to Orchestrator/Insights.
        /// </summary>
        public bool UploadProfilingData { get; set; } = true;

        /// <summary>
        /// If <see langword="true"/>, profile data for arguments is collected.
        /// </summary>
        public bool ProfileArguments { get; set; }

        /// <summary>
        /// If <see langword="true"/>, profile data for hardware data is collected.
        /// </summary>
        public bool ProfileHardwareSpecifications { get; set; }

        /// <summary>
        /// If <see langword="true"/>, profile data resource usage is collected.
        /// </summary>
        public bool ProfileResourceUsage { get; set; }

        /// <summary>
        /// If <see langword="true"/>, profile data is real-time.
        /// </summary>
        public bool IsRealtimeProfilingData { get; set; }
    }
}
