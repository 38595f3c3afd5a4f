namespace UiPath.Orchestrator.Web.ClientV3
{
    using System = global::System;
    
    /// <summary>
    /// Represents a paged collection result.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")] 
    public partial class ODataValueOfIEnumerableOfLogDto 
    {
        [Newtonsoft.Json.JsonProperty("value", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IReadOnlyList<LogDto>? Value { get; set; }
        
        private System.Collections.Generic.IDictionary<string, object>? _additionalProperties;
    
        [Newtonsoft.Json.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
            set { _additionalProperties = value == null ? null : value; }
        }
    }
}
