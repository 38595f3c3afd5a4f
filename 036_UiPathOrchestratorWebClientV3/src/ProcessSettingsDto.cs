namespace UiPath.Orchestrator.Web.ClientV3
{
    using System = global::System;

    /// <summary>
    /// ProcessSettingsDto.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public class ProcessSettingsDto
    {
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        /// <summary>
        /// Gets or sets a value indicating whether error recording is enabled.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ErrorRecordingEnabled", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ErrorRecordingEnabled { get; set; }
    
        /// <summary>
        /// Gets or sets the duration of recording.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Duration", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Duration { get; set; }
    
        /// <summary>
        /// Gets or sets the frequency of recording.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Frequency", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Frequency { get; set; }
    
        /// <summary>
        /// Gets or sets the quality of recording.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Quality", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Quality { get; set; }
    
        /// <summary>
        /// Gets or sets a value indicating whether process will be automatically started.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("AutoStartProcess", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? AutoStartProcess { get; set; }
    
        /// <summary>
        /// Gets or sets a value indicating whether process will always run.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("AlwaysRunning", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? AlwaysRunning { get; set; }
    
        /// <summary>
        /// Gets or sets the autopilot settings associated with this process.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("AutopilotForRobots", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public AutopilotForRobotsSettingsDto AutopilotForRobots { get; set; }


        [Newtonsoft.Json.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }
    
    }
}
