namespace UiPath.Orchestrator.Web.ClientV3
{
    using System = global::System;

    /// <summary>
    /// Data variation model.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public class EntryPointDataVariationDto
    {
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        /// <summary>
        /// Gets or sets the id of the data variation.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Id", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? Id { get; set; }
    
        /// <summary>
        /// Gets or sets the content of the data variation (can be binary data of the file or a vector with all the content).
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Content", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Content { get; set; }
    
        /// <summary>
        /// Gets or sets the type of the data variation's content.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ContentType", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DataVariationContentType? ContentType { get; set; }


        [Newtonsoft.Json.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }
    
    }
}
