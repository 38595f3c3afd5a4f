using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json.Converters;
using UiPath.Orchestrator.Web.ClientV3.Helpers;

namespace UiPath.Orchestrator.Web.ClientV3
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public class ReleaseDto : ITaggableEntityDto
    {
        private IDictionary<string, object> _additionalProperties;
        public static ReleaseDto CreateRandom()
        {
            return new ReleaseDto
            {
                Description = RandomResourceGenerator.RandomString(10),
                Name = RandomResourceGenerator.RandomString(5),
                ProcessKey = "Hello",
                ProcessVersion = "1.0.6418.26873",
                EnvironmentId = RandomResourceGenerator.RandomInt(),
            };
        }

        [JsonProperty(NullValueHandling = NullValueHandling.Include)]
        public bool? AutoCreateConnectedTriggers { get; set; }

        [JsonProperty("LastModificationTime", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public System.DateTimeOffset? LastModificationTime { get; set; }

        [JsonProperty("LastModifierUserId", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public long? LastModifierUserId { get; set; }

        [JsonProperty("CreationTime", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public System.DateTimeOffset? CreationTime { get; set; }

        [JsonProperty("CreatorUserId", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public long? CreatorUserId { get; set; }

        [JsonProperty("Id", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public long? Id { get; set; }

        [JsonProperty("Key", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public string Key { get; set; }

        [JsonProperty("ProcessKey", Required = Required.Always)]
        [Required]
        public string ProcessKey { get; set; }

        [JsonProperty("ProcessVersion", Required = Required.Always)]
        [Required]
        public string ProcessVersion { get; set; }

        [JsonProperty("IsLatestVersion", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public bool? IsLatestVersion { get; set; }

        [JsonProperty("IsProcessDeleted", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public bool? IsProcessDeleted { get; set; }

        [JsonProperty("Description", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public string Description { get; set; }

        [JsonProperty("Name", Required = Required.Always)]
        [Required]
        public string Name { get; set; }

        [JsonProperty("EnvironmentId", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public long? EnvironmentId { get; set; }

        [JsonProperty("EnvironmentName", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public string EnvironmentName { get; set; }

        [JsonProperty("Environment", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public EnvironmentDto Environment { get; set; }

        [JsonProperty("EntryPointId", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public long? EntryPointId { get; set; }

        [JsonProperty("EntryPointPath", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public string EntryPointPath { get; set; }

        [JsonProperty("EntryPoint", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public EntryPointDto EntryPoint { get; set; }

        [JsonProperty("InputArguments", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        [StringLength(10000)]
        public string InputArguments { get; set; }

        [JsonProperty("ProcessType", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public ProcessType? ProcessType { get; set; }

        [JsonProperty("SupportsMultipleEntryPoints", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public bool? SupportsMultipleEntryPoints { get; set; }

        [JsonProperty("RequiresUserInteraction", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public bool? RequiresUserInteraction { get; set; }

        [JsonProperty("IsAttended", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public bool? IsAttended { get; set; }

        [JsonProperty("IsCompiled", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public bool? IsCompiled { get; set; }

        [JsonProperty("AutomationHubIdeaUrl", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public string AutomationHubIdeaUrl { get; set; }

        [JsonProperty("CurrentVersion", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public ReleaseVersionDto CurrentVersion { get; set; }

        [JsonProperty("ReleaseVersions", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public IReadOnlyList<ReleaseVersionDto> ReleaseVersions { get; set; }

        [JsonProperty("Arguments", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public ArgumentMetadata Arguments { get; set; }

        [JsonProperty("ProcessSettings", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public ProcessSettingsDto ProcessSettings { get; set; }

        [JsonProperty("VideoRecordingSettings", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public VideoRecordingSettingsDto VideoRecordingSettings { get; set; }

        [JsonProperty("AutoUpdate", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public bool? AutoUpdate { get; set; }

        [JsonProperty("HiddenForAttendedUser", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public bool? HiddenForAttendedUser { get; set; }

        [JsonProperty("FeedId", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public System.Guid? FeedId { get; set; }

        [JsonProperty("JobPriority", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        [JsonConverter(typeof(StringEnumConverter))]
        public JobPriority? JobPriority { get; set; }

        [JsonProperty("SpecificPriorityValue", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        [Range(1, 100)]
        public int? SpecificPriorityValue { get; set; }

        [JsonProperty("OrganizationUnitId", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public long? OrganizationUnitId { get; set; }

        [JsonProperty("OrganizationUnitFullyQualifiedName", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public string OrganizationUnitFullyQualifiedName { get; set; }

        [JsonProperty("TargetFramework", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public TargetFramework? TargetFramework { get; set; }

        [JsonProperty("RobotSize", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public RobotSize2? RobotSize { get; set; }

        [JsonProperty("Tags", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public IReadOnlyList<TagDto> Tags { get; set; }

        [JsonProperty("RemoteControlAccess", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public RemoteControlAccess? RemoteControlAccess { get; set; }

        [JsonExtensionData]
        public IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }

        public ICollection<ResourceOverwriteDto> ResourceOverwrites { get; set; } = new List<ResourceOverwriteDto>();
    }
}
