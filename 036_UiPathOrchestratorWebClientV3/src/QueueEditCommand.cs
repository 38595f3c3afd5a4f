using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UiPath.Orchestrator.Web.ClientV3.Helpers;
using System.ComponentModel.DataAnnotations;

namespace UiPath.Orchestrator.Web.ClientV3
{
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
	public class QueueEditCommand : ITaggableEntityDto
	{
		[JsonProperty("Key", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public System.Guid? Key { get; set; }

		[JsonProperty("Name", Required = Required.Always)]
		[System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
		[System.ComponentModel.DataAnnotations.StringLength(50)]
		public string Name { get; set; }

		[JsonProperty("Description", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		[System.ComponentModel.DataAnnotations.StringLength(250)]
		public string Description { get; set; }

		[JsonProperty("MaxNumberOfRetries", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		[System.ComponentModel.DataAnnotations.Range(0, 50)]
		public int? MaxNumberOfRetries { get; set; }

		[JsonProperty("AcceptAutomaticallyRetry", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public bool? AcceptAutomaticallyRetry { get; set; }

		[JsonProperty("RetryAbandonedItems", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public bool? RetryAbandonedItems { get; set; }

		[JsonProperty("EnforceUniqueReference", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public bool? EnforceUniqueReference { get; set; }

		[JsonProperty("Encrypted", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public bool? Encrypted { get; set; }

		[JsonProperty("SpecificDataJsonSchema", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string SpecificDataJsonSchema { get; set; }

		[JsonProperty("OutputDataJsonSchema", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string OutputDataJsonSchema { get; set; }

		[JsonProperty("AnalyticsDataJsonSchema", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string AnalyticsDataJsonSchema { get; set; }

		[JsonProperty("CreationTime", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public System.DateTimeOffset? CreationTime { get; set; }

		[JsonProperty("ProcessScheduleId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public long? ProcessScheduleId { get; set; }

		[JsonProperty("SlaInMinutes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		[System.ComponentModel.DataAnnotations.Range(0, int.MaxValue)]
		public int? SlaInMinutes { get; set; }

		[JsonProperty("RiskSlaInMinutes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		[System.ComponentModel.DataAnnotations.Range(0, int.MaxValue)]
		public int? RiskSlaInMinutes { get; set; }

		[JsonProperty("ReleaseId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public long? ReleaseId { get; set; }

		[JsonProperty("IsProcessInCurrentFolder", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public bool? IsProcessInCurrentFolder { get; set; }

		[JsonProperty("FoldersCount", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public int? FoldersCount { get; set; }

		[JsonProperty("OrganizationUnitId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		[Obsolete("Do not use anymore. Will be removed in future releases.")]
		public long? OrganizationUnitId { get; set; }

		[JsonProperty("OrganizationUnitFullyQualifiedName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		[Obsolete("Do not use anymore. Will be removed in future releases.")]
		public string OrganizationUnitFullyQualifiedName { get; set; }

		[JsonProperty("Tags", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public System.Collections.Generic.IReadOnlyList<TagDto> Tags { get; set; }

		private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

		[JsonExtensionData]
		public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
		{
			get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
			set { _additionalProperties = value; }
		}

		public static QueueEditCommand CreateRandom() {
			return new QueueEditCommand {
				Name = RandomResourceGenerator.RandomString(5),
				Description = RandomResourceGenerator.RandomString(10),
				AcceptAutomaticallyRetry = false,
				EnforceUniqueReference = false,
				MaxNumberOfRetries = 0,
				Tags = new System.Collections.Generic.List<TagDto>
				{
					TagDto.CreateRandom(),
					TagDto.CreateRandom()
				}
			};
		}
		[JsonProperty("Id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public long? Id { get; set; }

		[JsonProperty("RetentionAction", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public RetentionAction? RetentionAction { get; set; }

		[JsonProperty("RetentionPeriod", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public int? RetentionPeriod { get; set; }

		[JsonProperty("RetentionBucketId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public long? RetentionBucketId { get; set; }

		[JsonProperty("StaleRetentionAction", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public RetentionAction? StaleRetentionAction { get; set; }

		[JsonProperty("StaleRetentionPeriod", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public int? StaleRetentionPeriod { get; set; }

		[JsonProperty("StaleRetentionBucketId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public long? StaleRetentionBucketId { get; set; }
	}
}
