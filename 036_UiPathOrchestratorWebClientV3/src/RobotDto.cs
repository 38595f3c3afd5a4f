using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json.Converters;
using UiPath.Orchestrator.Web.ClientV3.Helpers;

namespace UiPath.Orchestrator.Web.ClientV3
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public class RobotDto
    {
        public static RobotType2 DefaultRobotType;

        public const string PasswordPlaceholder = "••••••••••••••••••••";

        private IDictionary<string, object> _additionalProperties;

        [JsonIgnore]
        public string RobotKey { get; set; }

        [JsonIgnore]
        public string BearerToken { get; set; }

        public static RobotDto CreateRandom()
        {
            return new RobotDto
            {
                MachineName = "machine-" + RandomResourceGenerator.RandomString(10),
                Name = "robot-" + RandomResourceGenerator.RandomString(5),
                Username = "uipath\\user-" + RandomResourceGenerator.RandomString(10),
                Password = RandomResourceGenerator.RandomString(10),
                Description = RandomResourceGenerator.RandomString(90),
                Type = DefaultRobotType,
                LicenseKey = Guid.NewGuid().ToString(),
                CredentialType = global::UiPath.Orchestrator.Web.ClientV3.CredentialType.Default
            };
        }

        public static RobotDto CreateRandomFloating(RobotType2 type = RobotType2.Attended)
        {
            var robot = CreateRandom();
            robot.MachineName = null;
            robot.LicenseKey = null;
            robot.Type = type;
            robot.HostingType = RobotHostingType.Floating;
            return robot;
        }

        public static RobotDto CreateRandomTestAutomation()
        {
            var robot = CreateRandom();
            robot.Type = RobotType2.TestAutomation;
            return robot;
        }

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

        [JsonProperty("LicenseKey", Required = Required.Default , NullValueHandling = NullValueHandling.Include)]
        [StringLength(255)]
        public string LicenseKey { get; set;}

        [JsonProperty("MachineName", Required = Required.Default ,  NullValueHandling = NullValueHandling.Include)]
        [StringLength(450)]
        public string MachineName { get; set; }

        [JsonProperty("MachineId", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public long? MachineId { get; set; }

        [JsonProperty("Name", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        [StringLength(19)]
        public string Name { get; set; }

        [JsonProperty("Username", Required = Required.Default , NullValueHandling = NullValueHandling.Include)]
        [StringLength(100)]
        public string Username { get; set;}

        [JsonProperty("ExternalName", Required = Required.Default ,  NullValueHandling = NullValueHandling.Include)]
        [StringLength(450)]
        public string ExternalName { get; set; }

        [JsonProperty("Description", Required = Required.Default ,  NullValueHandling = NullValueHandling.Include)]
        [StringLength(500)]
        public string Description { get; set;}

        [JsonProperty("Type", Required = Required.Always)]
        [JsonConverter(typeof(StringEnumConverter))]
        [Required(AllowEmptyStrings = true)]
        public RobotType2 Type { get; set;}

        [JsonProperty("HostingType", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        [JsonConverter(typeof(StringEnumConverter))]
        public RobotHostingType HostingType { get; set; }

        [JsonProperty("ProvisionType", Required = Required.Default , NullValueHandling = NullValueHandling.Include)]
        [JsonConverter(typeof(StringEnumConverter))]
        public RobotProvisionType? ProvisionType { get; set; }

        [JsonProperty("Password", Required = Required.Default ,  NullValueHandling = NullValueHandling.Include)]
        [StringLength(100)]
        public string Password { get; set;}

        [JsonProperty("CredentialStoreId", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public long? CredentialStoreId { get; set; }

        [JsonProperty("UserId", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public long? UserId { get; set; }

        [JsonProperty("Enabled", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public bool? Enabled { get; set; }

        [JsonProperty("CredentialType", Required = Required.Default ,  NullValueHandling = NullValueHandling.Include)]
        [JsonConverter(typeof(StringEnumConverter))]
        public CredentialType? CredentialType { get; set; }

        [JsonProperty("Environments", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public IReadOnlyList<EnvironmentDto> Environments { get; set; }

        [JsonProperty("RobotEnvironments", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public string RobotEnvironments { get; set; }

        [JsonProperty("ExecutionSettings", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public ExecutionSettingsValues ExecutionSettings { get; set; }

        [JsonProperty("IsExternalLicensed", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public bool? IsExternalLicensed { get; set; }

        [JsonProperty("LimitConcurrentExecution", Required = Required.Default,  NullValueHandling = NullValueHandling.Include)]
        public bool? LimitConcurrentExecution { get; set; }

        [JsonExtensionData]
        public IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }
    }

}
