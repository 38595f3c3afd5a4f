namespace UiPath.Orchestrator.Web.ClientV3
{
    using System = global::System;
    using System.Linq;
    
    /// <summary>
    /// A class that contains all specifiable Release properties to be processed at Update
    /// </summary>
    /// <summary>
    /// DTO for the resource featured in the input endpoint.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")] 
    public partial class ReleaseUpdateCommand 
    {
        /// <summary>
        /// Represents the code (eg: "3976c27a-e17b-4202-84b0-6f71eb725aac")
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Key", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Key { get; set; }
        
        /// <summary>
        /// The process identifier (eg: "MyProcessKey")
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ProcessKey", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required]
        public string ProcessKey { get; set; } = default!;
        
        /// <summary>
        /// The process current version (eg: "1.0.0")
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ProcessVersion", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required]
        public string ProcessVersion { get; set; } = default!;
        
        [Newtonsoft.Json.JsonProperty("IsLatestVersion", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsLatestVersion { get; set; }
        
        [Newtonsoft.Json.JsonProperty("IsProcessDeleted", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsProcessDeleted { get; set; }
        
        /// <summary>
        /// The description of the process
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Description", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Description { get; set; }
        
        /// <summary>
        /// The name of the process (cannot be null)
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Name", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required]
        public string Name { get; set; } = default!;
        
        /// <summary>
        /// Represents the id of the corresponding environment. If the value of this property is set, then the EnvironmentName property must be null
        /// </summary>
        [Newtonsoft.Json.JsonProperty("EnvironmentId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? EnvironmentId { get; set; }
        
        /// <summary>
        /// Represents the name of the environment to which the process belongs. The property can only be used to specify environments from the default tenant. If the value of this property is set, then the EnvironmentId property must be null
        /// </summary>
        [Newtonsoft.Json.JsonProperty("EnvironmentName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? EnvironmentName { get; set; }
        
        [Newtonsoft.Json.JsonProperty("Environment", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public EnvironmentDto? Environment { get; set; }
        
        /// <summary>
        /// The entry-point id. It will only be used if the TeamFeatures.TableFieldEntryPointsEnabled feature is enabled. If the value of this property is set, then the EntryPointPath property must be null
        /// </summary>
        [Newtonsoft.Json.JsonProperty("EntryPointId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? EntryPointId { get; set; }
        
        /// <summary>
        /// The path to the entry-point. It will only be used if the TeamFeatures.TableFieldEntryPointsEnabled feature is disabled. If the value of this property is set, then the EntryPointId property must be null
        /// </summary>
        [Newtonsoft.Json.JsonProperty("EntryPointPath", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? EntryPointPath { get; set; }
        
        [Newtonsoft.Json.JsonProperty("EntryPoint", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public EntryPointDto? EntryPoint { get; set; }
        
        /// <summary>
        /// The value of the input parameter.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("InputArguments", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [System.ComponentModel.DataAnnotations.StringLength(10000)]
        public string? InputArguments { get; set; }
        
        [Newtonsoft.Json.JsonProperty("ProcessType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ProcessType? ProcessType { get; set; }
        
        /// <summary>
        /// Determines whether the process can start multiple entry points
        /// </summary>
        [Newtonsoft.Json.JsonProperty("SupportsMultipleEntryPoints", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? SupportsMultipleEntryPoints { get; set; }
        
        /// <summary>
        /// Determines whether the process requires user interaction at execution
        /// </summary>
        [Newtonsoft.Json.JsonProperty("RequiresUserInteraction", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? RequiresUserInteraction { get; set; }
        
        [Newtonsoft.Json.JsonProperty("IsAttended", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsAttended { get; set; }
        
        /// <summary>
        /// Determines whether the process is compiled for .NET Core or .NET Framework
        /// </summary>
        [Newtonsoft.Json.JsonProperty("IsCompiled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsCompiled { get; set; }
        
        /// <summary>
        /// Represents automation hub idea uri, used for importing processes and referenced automation processes into orchestrator
        /// </summary>
        [Newtonsoft.Json.JsonProperty("AutomationHubIdeaUrl", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? AutomationHubIdeaUrl { get; set; }
        
        [Newtonsoft.Json.JsonProperty("CurrentVersion", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ReleaseVersionDto? CurrentVersion { get; set; }
        
        [Newtonsoft.Json.JsonProperty("ReleaseVersions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IReadOnlyList<ReleaseVersionDto>? ReleaseVersions { get; set; }
        
        [Newtonsoft.Json.JsonProperty("Arguments", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ArgumentMetadata? Arguments { get; set; }
        
        [Newtonsoft.Json.JsonProperty("ProcessSettings", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ProcessSettingsDto? ProcessSettings { get; set; }
        
        [Newtonsoft.Json.JsonProperty("VideoRecordingSettings", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public VideoRecordingSettingsDto? VideoRecordingSettings { get; set; }
        
        [Newtonsoft.Json.JsonProperty("AutoUpdate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? AutoUpdate { get; set; }
        
        [Newtonsoft.Json.JsonProperty("HiddenForAttendedUser", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HiddenForAttendedUser { get; set; }
        
        [Newtonsoft.Json.JsonProperty("FeedId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid? FeedId { get; set; }
        
        [Newtonsoft.Json.JsonProperty("JobPriority", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public JobPriority? JobPriority { get; set; }
        
        /// <summary>
        /// The job priority. Must have a value between 1 and 100 (inclusive) and must be null if the JobPriority is not Specific!
        /// </summary>
        [Newtonsoft.Json.JsonProperty("SpecificPriorityValue", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [System.ComponentModel.DataAnnotations.Range(1, 100)]
        public int? SpecificPriorityValue { get; set; }
        
        [Newtonsoft.Json.JsonProperty("OrganizationUnitId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? OrganizationUnitId { get; set; }
        
        /// <summary>
        /// Represents the fully qualified name of the folder to publish the Process to. The property will be ignored if OrganizationUnitId is specified. If no folder is specified the Process will be published to the default folder of the authenticated user
        /// </summary>
        [Newtonsoft.Json.JsonProperty("OrganizationUnitFullyQualifiedName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? OrganizationUnitFullyQualifiedName { get; set; }
        
        [Newtonsoft.Json.JsonProperty("TargetFramework", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TargetFramework? TargetFramework { get; set; }
        
        [Newtonsoft.Json.JsonProperty("RobotSize", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public RobotSize2? RobotSize { get; set; }
        
        [Newtonsoft.Json.JsonProperty("Tags", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IReadOnlyList<TagDto>? Tags { get; set; }
        
        [Newtonsoft.Json.JsonProperty("RemoteControlAccess", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public RemoteControlAccess? RemoteControlAccess { get; set; }
        
        /// <summary>
        /// Gets or sets the last modification time.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("LastModificationTime", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? LastModificationTime { get; set; }
        
        /// <summary>
        /// Gets or sets the last modifier user identifier.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("LastModifierUserId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? LastModifierUserId { get; set; }
        
        /// <summary>
        /// Gets or sets the creation time.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("CreationTime", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? CreationTime { get; set; }
        
        /// <summary>
        /// Gets or sets the creator user identifier.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("CreatorUserId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? CreatorUserId { get; set; }
        
        /// <summary>
        /// Represents the id assigned by Orchestrator (eg: "2")
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? Id { get; set; }
        
        [Newtonsoft.Json.JsonProperty("RetentionAction", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public RetentionAction? RetentionAction { get; set; }
        
        [Newtonsoft.Json.JsonProperty("RetentionPeriod", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RetentionPeriod { get; set; }
        
        [Newtonsoft.Json.JsonProperty("RetentionBucketId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? RetentionBucketId { get; set; }
        
        [Newtonsoft.Json.JsonProperty("StaleRetentionAction", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public RetentionAction? StaleRetentionAction { get; set; }
        
        [Newtonsoft.Json.JsonProperty("StaleRetentionPeriod", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? StaleRetentionPeriod { get; set; }
        
        [Newtonsoft.Json.JsonProperty("StaleRetentionBucketId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? StaleRetentionBucketId { get; set; }
        
        private System.Collections.Generic.IDictionary<string, object>? _additionalProperties;
    
        [Newtonsoft.Json.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
            set { _additionalProperties = value == null ? null : value; }
        }
    }
}
