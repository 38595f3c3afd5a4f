namespace UiPath.Orchestrator.Web.ClientV3
{
    using System = global::System;

    /// <summary>
    /// Minimal release data.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public class SimpleReleaseDto
    {
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Key", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Key { get; set; }

        /// <summary>
        /// Gets or sets the process key.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ProcessKey", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public string ProcessKey { get; set; }

        /// <summary>
        /// Gets or sets the process version.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ProcessVersion", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public string ProcessVersion { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the process version is the latest.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("IsLatestVersion", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsLatestVersion { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the process has been removed from the feed.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("IsProcessDeleted", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsProcessDeleted { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Description", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the id of the environment the process should run under. Only applies to attended robots.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("EnvironmentId", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? EnvironmentId { get; set; }

        /// <summary>
        /// Gets or sets the name of the environment the process should run under. Only applies to attended robots.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("EnvironmentName", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EnvironmentName { get; set; }

        /// <summary>
        /// Gets or sets the Environment the process should run under. Only applies to attended robots. This property is obsolete. Use EnvironmentId or EnvironmentName instead.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Environment", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public EnvironmentDto Environment { get; set; }

        /// <summary>
        /// Gets or sets the id of the entry point, needed if SupportsMultipleEntryPoints==true.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("EntryPointId", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? EntryPointId { get; set; }

        /// <summary>
        /// Gets or sets the entry point relative path, needed if SupportsMultipleEntryPoints==true and EntryPointId==null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("EntryPointPath", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EntryPointPath { get; set; }

        /// <summary>
        /// Gets or sets the entry point, needed if SupportsMultipleEntryPoints==true and EntryPointId==null and EntryPointPath==null. This property is obsolete. Use EntryPointId or EntryPointPath instead.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("EntryPoint", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public EntryPointDto EntryPoint { get; set; }

        /// <summary>
        /// Gets or sets the input arguments.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("InputArguments", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [System.ComponentModel.DataAnnotations.StringLength(10000)]
        public string InputArguments { get; set; }

        /// <summary>
        /// Gets or sets the type of process.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ProcessType", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ProcessType? ProcessType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the packages supports multiple entry points.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("SupportsMultipleEntryPoints", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? SupportsMultipleEntryPoints { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the packages requires user interaction.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("RequiresUserInteraction", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? RequiresUserInteraction { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the packages is attended.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("IsAttended", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsAttended { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the process is compiled.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("IsCompiled", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsCompiled { get; set; }

        /// <summary>
        /// Gets or sets the Automation Hub idea URL if this process was imported from it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("AutomationHubIdeaUrl", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AutomationHubIdeaUrl { get; set; }
    
        /// <summary>
        /// Gets or sets the current release version.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("CurrentVersion", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ReleaseVersionDto CurrentVersion { get; set; }
    
        /// <summary>
        /// Gets or sets the release versions.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ReleaseVersions", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IReadOnlyList<ReleaseVersionDto> ReleaseVersions { get; set; }
    
        /// <summary>
        /// Gets or sets the arguments metadata.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Arguments", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ArgumentMetadata Arguments { get; set; }
    
        /// <summary>
        /// Gets or sets the process settings.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ProcessSettings", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ProcessSettingsDto ProcessSettings { get; set; }
    
        /// <summary>
        /// Gets or sets deprecated, only used for Attended robots.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("VideoRecordingSettings", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public VideoRecordingSettingsDto VideoRecordingSettings { get; set; }
    
        /// <summary>
        /// Gets or sets a value indicating whether the package should be automatically updated to a new version.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("AutoUpdate", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? AutoUpdate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the process should be hidden for Attended users in the Startup page.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("HiddenForAttendedUser", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HiddenForAttendedUser { get; set; }
    
        /// <summary>
        /// Gets or sets the feed identifier.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("FeedId", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid? FeedId { get; set; }

        /// <summary>
        /// Gets the priority of the job used when starting this release.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("JobPriority", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public JobPriority? JobPriority { get; set; }
    
        /// <summary>
        /// Gets or sets additional value for priority that job will have, when running that release. Fill this property only for case that <see cref="JobPriority"/> is set to <see cref="JobPriority.Specific"/>.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("SpecificPriorityValue", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [System.ComponentModel.DataAnnotations.Range(1, 100)]
        public int? SpecificPriorityValue { get; set; }
    
        /// <summary>
        /// Gets or sets the organization unit identifier.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("OrganizationUnitId", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? OrganizationUnitId { get; set; }
    
        /// <summary>
        /// Gets or sets the fully qualified name of the organization unit.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("OrganizationUnitFullyQualifiedName", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OrganizationUnitFullyQualifiedName { get; set; }
    
        /// <summary>
        /// Gets or sets the target framework.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("TargetFramework", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TargetFramework? TargetFramework { get; set; }
    
        /// <summary>
        /// Gets or sets the robots configuration.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("RobotSize", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public RobotSize2? RobotSize { get; set; }
    
        /// <summary>
        /// Gets or sets the tags.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Tags", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IReadOnlyList<TagDto> Tags { get; set; }
    
        [Newtonsoft.Json.JsonProperty("RemoteControlAccess", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public RemoteControlAccess? RemoteControlAccess { get; set; }
    
        /// <summary>
        /// Gets or sets the last modification time.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("LastModificationTime", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<System.DateTimeOffset> LastModificationTime { get; set; }
    
        /// <summary>
        /// Gets or sets the last modifier user identifier.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("LastModifierUserId", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? LastModifierUserId { get; set; }
    
        /// <summary>
        /// Gets or sets the creation time.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("CreationTime", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<System.DateTimeOffset> CreationTime { get; set; }
    
        /// <summary>
        /// Gets or sets the creator user identifier.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("CreatorUserId", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? CreatorUserId { get; set; }
    
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Id", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? Id { get; set;  }
    
    
        [Newtonsoft.Json.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }
    
    }
}
