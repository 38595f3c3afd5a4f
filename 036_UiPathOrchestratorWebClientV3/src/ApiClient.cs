#pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToJson()' hides inherited member '{dtoBase}.ToJson()'. Use the new keyword if hiding was intended."
#pragma warning disable 114 // Disable "CS0114 '{derivedDto}.RaisePropertyChanged(String)' hides inherited member 'dtoBase.RaisePropertyChanged(String)'. To make the current member override that implementation, add the override keyword. Otherwise add the new keyword."
#pragma warning disable 472 // Disable "CS0472 The result of the expression is always 'false' since a value of type 'Int32' is never equal to 'null' of type 'Int32?'
#pragma warning disable 1573 // Disable "CS1573: Parameter '...' has no matching param tag in the XML comment for ...
#pragma warning disable 1591 // Disable "CS1591: Missing XML comment for publicly visible type or member ..."
#pragma warning disable 8073 // CS8073
#pragma warning disable 3016 // CS3016
#pragma warning disable 8603 // CS8603
#pragma warning disable 8604 // CS8604
#pragma warning disable 8625 // CS8625
#pragma warning disable 8765 // CS8765
#pragma warning disable 8766 // CS8766
#pragma warning disable 8767 // CS8767

namespace UiPath.Orchestrator.Web.ClientV3
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public class QueueProcessingRecordDto 
    {
        [Newtonsoft.Json.JsonProperty("Id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? Id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("QueueDefinitionId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? QueueDefinitionId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("UiQueueMetadata", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public QueueDefinitionDto UiQueueMetadata { get; set; }
    
        [Newtonsoft.Json.JsonProperty("ProcessingTime", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? ProcessingTime { get; set; }
    
        [Newtonsoft.Json.JsonProperty("ReportType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ReportingUnit? ReportType { get; set; }
    
        [Newtonsoft.Json.JsonProperty("NumberOfRemainingTransactions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NumberOfRemainingTransactions { get; set; }
    
        [Newtonsoft.Json.JsonProperty("NumberOfInProgressTransactions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NumberOfInProgressTransactions { get; set; }
    
        [Newtonsoft.Json.JsonProperty("NumberOfApplicationExceptions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NumberOfApplicationExceptions { get; set; }
    
        [Newtonsoft.Json.JsonProperty("NumberOfBusinessExceptions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NumberOfBusinessExceptions { get; set; }
    
        [Newtonsoft.Json.JsonProperty("NumberOfSuccessfulTransactions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NumberOfSuccessfulTransactions { get; set; }
    
        [Newtonsoft.Json.JsonProperty("NumberOfRetriedItems", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NumberOfRetriedItems { get; set; }
    
        [Newtonsoft.Json.JsonProperty("ApplicationExceptionsProcessingTime", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public decimal? ApplicationExceptionsProcessingTime { get; set; }
    
        [Newtonsoft.Json.JsonProperty("BusinessExceptionsProcessingTime", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public decimal? BusinessExceptionsProcessingTime { get; set; }
    
        [Newtonsoft.Json.JsonProperty("SuccessfulTransactionsProcessingTime", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public decimal? SuccessfulTransactionsProcessingTime { get; set; }
    
        [Newtonsoft.Json.JsonProperty("TotalNumberOfTransactions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? TotalNumberOfTransactions { get; set; }
    
        [Newtonsoft.Json.JsonProperty("TenantId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? TenantId { get; set; }
    
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;
    
        [Newtonsoft.Json.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }
    
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public class QueueProcessingStatusDto 
    {
        [Newtonsoft.Json.JsonProperty("Id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? Id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("ItemsToProcess", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ItemsToProcess { get; set; }
    
        [Newtonsoft.Json.JsonProperty("ItemsInProgress", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ItemsInProgress { get; set; }
    
        [Newtonsoft.Json.JsonProperty("QueueDefinitionId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? QueueDefinitionId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("QueueDefinitionKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid? QueueDefinitionKey { get; set; }
    
        [Newtonsoft.Json.JsonProperty("QueueDefinitionName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string QueueDefinitionName { get; set; }
    
        [Newtonsoft.Json.JsonProperty("QueueDefinitionDescription", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string QueueDefinitionDescription { get; set; }
    
        [Newtonsoft.Json.JsonProperty("QueueDefinitionAcceptAutomaticallyRetry", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? QueueDefinitionAcceptAutomaticallyRetry { get; set; }
    
        [Newtonsoft.Json.JsonProperty("QueueDefinitionRetryAbandonedItems", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? QueueDefinitionRetryAbandonedItems { get; set; }
    
        [Newtonsoft.Json.JsonProperty("QueueDefinitionMaxNumberOfRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? QueueDefinitionMaxNumberOfRetries { get; set; }
    
        [Newtonsoft.Json.JsonProperty("QueueDefinitionEnforceUniqueReference", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? QueueDefinitionEnforceUniqueReference { get; set; }
    
        [Newtonsoft.Json.JsonProperty("ProcessingMeanTime", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public decimal? ProcessingMeanTime { get; set; }
    
        [Newtonsoft.Json.JsonProperty("SuccessfulTransactionsNo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SuccessfulTransactionsNo { get; set; }
    
        [Newtonsoft.Json.JsonProperty("ApplicationExceptionsNo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ApplicationExceptionsNo { get; set; }
    
        [Newtonsoft.Json.JsonProperty("BusinessExceptionsNo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? BusinessExceptionsNo { get; set; }
    
        [Newtonsoft.Json.JsonProperty("SuccessfulTransactionsProcessingTime", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public decimal? SuccessfulTransactionsProcessingTime { get; set; }
    
        [Newtonsoft.Json.JsonProperty("ApplicationExceptionsProcessingTime", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public decimal? ApplicationExceptionsProcessingTime { get; set; }
    
        [Newtonsoft.Json.JsonProperty("BusinessExceptionsProcessingTime", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public decimal? BusinessExceptionsProcessingTime { get; set; }
    
        [Newtonsoft.Json.JsonProperty("TotalNumberOfTransactions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? TotalNumberOfTransactions { get; set; }
    
        [Newtonsoft.Json.JsonProperty("LastProcessed", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? LastProcessed { get; set; }
    
        [Newtonsoft.Json.JsonProperty("ReleaseName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ReleaseName { get; set; }
    
        [Newtonsoft.Json.JsonProperty("ReleaseId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? ReleaseId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("IsProcessInCurrentFolder", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsProcessInCurrentFolder { get; set; }
    
        [Newtonsoft.Json.JsonProperty("SpecificDataJsonSchemaExists", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? SpecificDataJsonSchemaExists { get; set; }
    
        [Newtonsoft.Json.JsonProperty("OutputDataJsonSchemaExists", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? OutputDataJsonSchemaExists { get; set; }
    
        [Newtonsoft.Json.JsonProperty("AnalyticsDataJsonSchemaExists", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? AnalyticsDataJsonSchemaExists { get; set; }
    
        [Newtonsoft.Json.JsonProperty("ProcessScheduleId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? ProcessScheduleId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("QueueFoldersCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? QueueFoldersCount { get; set; }
    
        [Newtonsoft.Json.JsonProperty("Tags", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IReadOnlyList<TagDto> Tags { get; set; }
    
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;
    
        [Newtonsoft.Json.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }
    
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public class TransactionResultDto 
    {
        [Newtonsoft.Json.JsonProperty("IsSuccessful", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsSuccessful { get; set; }
    
        [Newtonsoft.Json.JsonProperty("ProcessingException", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ProcessingExceptionDto ProcessingException { get; set; }
    
        [Newtonsoft.Json.JsonProperty("DeferDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? DeferDate { get; set; }
    
        [Newtonsoft.Json.JsonProperty("DueDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? DueDate { get; set; }
    
        [Newtonsoft.Json.JsonProperty("Output", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public QueueItemOutput Output { get; set; }
    
        [Newtonsoft.Json.JsonProperty("Analytics", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public QueueItemAnalytics Analytics { get; set; }
    
        [Newtonsoft.Json.JsonProperty("Progress", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Progress { get; set; }
    
        [Newtonsoft.Json.JsonProperty("OperationId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [System.ComponentModel.DataAnnotations.StringLength(128)]
        public string OperationId { get; set; }
    
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;
    
        [Newtonsoft.Json.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }
    
    }
}

#pragma warning restore  108
#pragma warning restore  114
#pragma warning restore  472
#pragma warning restore 1573
#pragma warning restore 1591
#pragma warning restore 8073
#pragma warning restore 3016
#pragma warning restore 8603
#pragma warning restore 8604
#pragma warning restore 8625
#pragma warning restore 8765
#pragma warning restore 8766
#pragma warning restore 8767
