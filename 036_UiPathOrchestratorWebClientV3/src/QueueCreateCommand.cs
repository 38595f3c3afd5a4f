#pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToJson()' hides inherited member 'Dto.ToJson()'. Use the new keyword if hiding was intended."
namespace UiPath.Orchestrator.Web.ClientV3
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public class QueueCreateCommand : ITaggableEntityDto
    {
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        public static QueueCreateCommand CreateRandom()
        {
            return new QueueCreateCommand()
            {
                Name = Helpers.RandomResourceGenerator.RandomString(5),
                Description = Helpers.RandomResourceGenerator.RandomString(10),
                AcceptAutomaticallyRetry = false,
                EnforceUniqueReference = false,
                MaxNumberOfRetries = 0,
                Tags = new System.Collections.Generic.List<TagDto>() { TagDto.CreateRandom(), TagDto.CreateRandom() }
            };
        }

        [Newtonsoft.Json.JsonProperty("Key", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid? Key { get; set; }

        [Newtonsoft.Json.JsonProperty("Name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [System.ComponentModel.DataAnnotations.StringLength(50)]
        public string Name { get; set; }

        [Newtonsoft.Json.JsonProperty("Description", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [System.ComponentModel.DataAnnotations.StringLength(250)]
        public string Description { get; set; }

        [Newtonsoft.Json.JsonProperty("MaxNumberOfRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [System.ComponentModel.DataAnnotations.Range(0, 50)]
        public int? MaxNumberOfRetries { get; set; }

        [Newtonsoft.Json.JsonProperty("AcceptAutomaticallyRetry", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? AcceptAutomaticallyRetry { get; set; }

        [Newtonsoft.Json.JsonProperty("RetryAbandonedItems", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? RetryAbandonedItems { get; set; }

        [Newtonsoft.Json.JsonProperty("EnforceUniqueReference", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnforceUniqueReference { get; set; }

        [Newtonsoft.Json.JsonProperty("Encrypted", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Encrypted { get; set; }

        [Newtonsoft.Json.JsonProperty("SpecificDataJsonSchema", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SpecificDataJsonSchema { get; set; }

        [Newtonsoft.Json.JsonProperty("OutputDataJsonSchema", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OutputDataJsonSchema { get; set; }

        [Newtonsoft.Json.JsonProperty("AnalyticsDataJsonSchema", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AnalyticsDataJsonSchema { get; set; }

        [Newtonsoft.Json.JsonProperty("CreationTime", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? CreationTime { get; set; }

        [Newtonsoft.Json.JsonProperty("ProcessScheduleId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? ProcessScheduleId { get; set; }

        [Newtonsoft.Json.JsonProperty("SlaInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [System.ComponentModel.DataAnnotations.Range(0, 2147483647)]
        public int? SlaInMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("RiskSlaInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [System.ComponentModel.DataAnnotations.Range(0, 2147483647)]
        public int? RiskSlaInMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("ReleaseId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? ReleaseId { get; set; }

        [Newtonsoft.Json.JsonProperty("IsProcessInCurrentFolder", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsProcessInCurrentFolder { get; set; }

        [Newtonsoft.Json.JsonProperty("FoldersCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FoldersCount { get; set; }

        [System.Obsolete("Do not use anymore. Will be removed in future releases.")]
        [Newtonsoft.Json.JsonProperty("OrganizationUnitId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? OrganizationUnitId { get; set; }

        [System.Obsolete("Do not use anymore. Will be removed in future releases.")]
        [Newtonsoft.Json.JsonProperty("OrganizationUnitFullyQualifiedName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OrganizationUnitFullyQualifiedName { get; set; }

        [Newtonsoft.Json.JsonProperty("Tags", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IReadOnlyList<TagDto> Tags { get; set; }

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

        [Newtonsoft.Json.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }

    }
}
#pragma warning restore 108
