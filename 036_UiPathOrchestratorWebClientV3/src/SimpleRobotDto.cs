namespace UiPath.Orchestrator.Web.ClientV3
{
    using System = global::System;

    /// <summary>
    /// Minimal robot representation.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public class SimpleRobotDto
    {
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        /// <summary>
        /// Gets or sets the robot's license.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("LicenseKey", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [System.ComponentModel.DataAnnotations.StringLength(255)]
        public string LicenseKey { get; set; }

        /// <summary>
        /// Gets or sets the name of the machine that the robot is on.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("MachineName", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [System.ComponentModel.DataAnnotations.StringLength(450)]
        public string MachineName { get; set; }

        /// <summary>
        /// Gets or sets the ID of the machine that the robot is on.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("MachineId", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? MachineId { get; set; }

        /// <summary>
        /// Gets or sets the name of the robot.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [System.ComponentModel.DataAnnotations.StringLength(19)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the username of the robot.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Username", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [System.ComponentModel.DataAnnotations.StringLength(100)]
        public string Username { get; set; }

        /// <summary>
        /// Gets or sets the external name of the robot.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ExternalName", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [System.ComponentModel.DataAnnotations.StringLength(450)]
        public string ExternalName { get; set; }

        /// <summary>
        /// Gets or sets the description of the robot.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Description", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [System.ComponentModel.DataAnnotations.StringLength(500)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the type of the robot.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Type", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public RobotType2 Type { get; set; }

        /// <summary>
        /// Gets or sets the robot's hosting type.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("HostingType", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public RobotHostingType HostingType { get; set; }

        /// <summary>
        /// Gets or sets the robot's provision type (defaults to manual).
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ProvisionType", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public RobotProvisionType? ProvisionType { get; set; }

        /// <summary>
        /// Gets or sets the password of the robot.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Password", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [System.ComponentModel.DataAnnotations.StringLength(100)]
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets the ID of the credential store.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("CredentialStoreId", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? CredentialStoreId { get; set; }

        /// <summary>
        /// Gets or sets the ID of the user to whom to add the robot to.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("UserId", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? UserId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the robot is enabled.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Enabled", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Enabled { get; set; }

        /// <summary>
        /// Gets or sets the credential type.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("CredentialType", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public CredentialType? CredentialType { get; set; }

        /// <summary>
        /// Gets environment the robot is added in (only work for attended robots).
        /// This property is obsolete. Use RobotEnvironments instead.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Environments", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IReadOnlyList<EnvironmentDto> Environments { get; set; }

        /// <summary>
        /// Gets or sets the names of environments that robot is on (only work for attended robots).
        /// </summary>
        [Newtonsoft.Json.JsonProperty("RobotEnvironments", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string RobotEnvironments { get; set; }

        /// <summary>
        /// Gets or sets robot's execution settings.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ExecutionSettings", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ExecutionSettingsValues ExecutionSettings { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether robot has is an external license.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("IsExternalLicensed", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsExternalLicensed { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether robot has its execution limited to one job at a time.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("LimitConcurrentExecution", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? LimitConcurrentExecution { get; set; }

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
        public long? Id { get; set; }


        [Newtonsoft.Json.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }
    
    }
}
