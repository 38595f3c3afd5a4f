using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UiPath.Orchestrator.Web.ClientV3.Helpers;
using System.ComponentModel.DataAnnotations;

namespace UiPath.Orchestrator.Web.ClientV3
{
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
	public class QueueItemDataDto
	{
		[JsonProperty("Name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string Name { get; set; }

		[JsonProperty("Priority", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public Priority? Priority { get; set; }

		[JsonProperty("SpecificContent", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public QueueItemSpecificContent SpecificContent { get; set; }

		[JsonProperty("DeferDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public System.DateTimeOffset? DeferDate { get; set; }

		[JsonProperty("DueDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public System.DateTimeOffset? DueDate { get; set; }

		[JsonProperty("RiskSlaDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public System.DateTimeOffset? RiskSlaDate { get; set; }

		[JsonProperty("Reference", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		[System.ComponentModel.DataAnnotations.StringLength(128)]
		public string Reference { get; set; }

		[JsonProperty("Progress", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string Progress { get; set; }

		[JsonProperty("Source", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		[System.ComponentModel.DataAnnotations.StringLength(20)]
		[System.ComponentModel.DataAnnotations.RegularExpression(@"Manual|Apps")]
		public string Source { get; set; }

		[JsonProperty("ParentOperationId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		[System.ComponentModel.DataAnnotations.StringLength(128)]
		public string ParentOperationId { get; set; }

		private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

		[JsonExtensionData]
		public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
		{
			get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
			set { _additionalProperties = value; }
		}

		public static QueueItemDataDto CreateRandomData(string queueName) {
			return new QueueItemDataDto {
				Name = queueName,
				Priority = global::UiPath.Orchestrator.Web.ClientV3.Priority.Normal,
				Reference = RandomResourceGenerator.RandomString(5)
			};
		}

		public static QueueItemDataDto CreateRandomData(string queueName, DateTime? deferDate = null, DateTime? dueDate = null) {
			var result = CreateRandomData(queueName);
			result.DeferDate = deferDate;
			result.DueDate = dueDate;
			return result;
		}

		public static QueueItemDataDto CreateRandomData(string queueName, DateTime dueDate, DateTime riskSlaDate) {
			var result = CreateRandomData(queueName);
			result.DueDate = dueDate;
			result.RiskSlaDate = riskSlaDate;
			return result;
		}
	}
}
